// Stand-in for the phone's screen and touch: draws the shown pages as numbered text lines and
// carries out taps, touches, typing, picks and the back key on what the last drawing numbered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DradaRex.BO.Controls;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Segments = SegmentedControl.FormsPlugin.Abstractions.SegmentedControl;

namespace PhoneHost
{
    sealed class Screen
    {
        readonly Application _app;
        readonly List<object> _targets = new List<object>();
        readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> _itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        List<Page> _shown = new List<Page>();
        SkiaSharp.Views.Forms.SKCanvasView _canvas;

        public Screen(Application app) { _app = app; }

        /// <summary>Pages on the screen now: the main page (or the top modal page) with the pages it shows, then the popups.</summary>
        List<Page> ShownPages()
        {
            var pages = new List<Page>();
            AddShown(pages, _app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? _app.MainPage);
            pages.AddRange(PopupNavigation.Instance.PopupStack);
            return pages;
        }

        static void AddShown(List<Page> pages, Page page)
        {
            if (page == null) return;
            pages.Add(page);
            if (page is MasterDetailPage md)
            {
                if (md.IsPresented) AddShown(pages, md.Master);
                AddShown(pages, md.Detail);
            }
            else if (page is FlyoutPage fp)
            {
                if (fp.IsPresented) AddShown(pages, fp.Flyout);
                AddShown(pages, fp.Detail);
            }
            else if (page is IPageContainer<Page> container)
            {
                AddShown(pages, container.CurrentPage);
            }
        }

        /// <summary>Tells pages that came on or left the screen, as the platform's renderers do, and lays out those that came on.</summary>
        public void Sync()
        {
            List<Page> shown = ShownPages();
            foreach (Page page in _shown.Except(shown).Reverse()) page.SendDisappearing();
            foreach (Page page in shown.Except(_shown))
            {
                page.SendAppearing();
                // Only content pages are laid out, and only at the moment they come on, where the
                // device's renderers lay out every page they show.
                if (page is ContentPage) LayOut(page);
            }
            _shown = shown;
        }

        public void Draw()
        {
            _targets.Clear();
            _canvas = null;
            Page top = _app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? _app.MainPage;
            DrawPage(top, "");
            foreach (Page popup in PopupNavigation.Instance.PopupStack)
            {
                Console.WriteLine("--- popup ---");
                DrawPage(popup, "");
            }
            Console.WriteLine("---");
        }

        void Item(string indent, string text, object target)
        {
            _targets.Add(target);
            Console.WriteLine($"{indent}[{_targets.Count}] {text}");
        }

        void DrawPage(Page page, string indent)
        {
            switch (page)
            {
                case null: return;
                case MasterDetailPage md:
                    Item(indent, "menu", md);
                    if (md.IsPresented) { DrawPage(md.Master, indent + "  "); Console.WriteLine(indent + "  ---"); }
                    DrawPage(md.Detail, indent);
                    return;
                case FlyoutPage fp:
                    Item(indent, "menu", fp);
                    if (fp.IsPresented) { DrawPage(fp.Flyout, indent + "  "); Console.WriteLine(indent + "  ---"); }
                    DrawPage(fp.Detail, indent);
                    return;
                case TabbedPage tabs:
                    foreach (Page tab in tabs.Children) Item(indent, (tab == tabs.CurrentPage ? "*tab* " : "tab ") + tab.Title, tab);
                    DrawPage(tabs.CurrentPage, indent);
                    return;
                case NavigationPage nav:
                    DrawPage(nav.CurrentPage, indent);
                    return;
            }
            if (!string.IsNullOrEmpty(page.Title)) Console.WriteLine($"{indent}== {page.Title} ==");
            foreach (ToolbarItem tool in page.ToolbarItems) Item(indent, $"({tool.Text})", tool);
            if (page is ContentPage content) DrawView(content.Content, indent);
        }

        static bool Interactive(View view) =>
            view is Button || view is ImageButton || view is InputView || view is Switch || view is CheckBox || view is Picker
            || view is Segments || view is GesturesView
            || view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        static string Text(View view)
        {
            switch (view)
            {
                case Label label: return label.FormattedText?.ToString() ?? label.Text;
                case Image image: return image.Source is FileImageSource file && file.File != "" ? $"<{file.File}>" : image.Source is UriImageSource uri ? $"<{uri.Uri}>" : null;
                case ActivityIndicator busy: return busy.IsRunning ? "(busy)" : null;
                case SkiaSharp.Views.Forms.SKCanvasView canvas: return Picture(canvas);
                case RoundProgress round: return $"({round.LeftSeconds}/{round.TotalSeconds}s) {round.Text}";
                default: return null;
            }
        }

        void DrawView(View view, string indent)
        {
            if (view == null || !view.IsVisible) return;
            if (Interactive(view)) { DrawControl(view, indent); return; }
            string text = Text(view);
            if (!string.IsNullOrEmpty(text)) Console.WriteLine(indent + text);
            if (view is SkiaSharp.Views.Forms.SKCanvasView canvas && canvas.EnableTouchEvents) _canvas = canvas;
            if (view is ListView list)
            {
                var cells = list.TemplatedItems;
                for (int i = 0; i < cells.Count; i++) DrawRow(cells[i], indent, list);
                return;
            }
            if (view is ItemsView items)
            {
                foreach (object item in items.ItemsSource ?? new object[0]) DrawRow(ItemView(items, item), indent, items);
                return;
            }
            foreach (View child in ((IElementController)view).LogicalChildren.OfType<View>()) DrawView(child, indent);
        }

        void DrawControl(View view, string indent)
        {
            switch (view)
            {
                case Button button:
                    Item(indent, $"[{button.Text}]" + (button.IsEnabled ? "" : " (disabled)"), button);
                    break;
                case Entry entry:
                    Item(indent, $"{entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}" + (entry.IsReadOnly ? " (read-only)" : ""), entry);
                    break;
                case InputView input:
                    Item(indent, $"{(input as Editor)?.Placeholder}: {input.Text}", input);
                    break;
                case Switch toggle:
                    Item(indent, "switch " + (toggle.IsToggled ? "on" : "off"), toggle);
                    break;
                case CheckBox check:
                    Item(indent, "check " + (check.IsChecked ? "on" : "off"), check);
                    break;
                case Picker picker:
                    Item(indent, $"{picker.Title}: " + string.Join(" | ", picker.Items.Select((s, i) => i == picker.SelectedIndex ? $"*{s}*" : s)), picker);
                    break;
                case Segments segments:
                    Item(indent, string.Join(" | ", segments.Children.Select((s, i) => i == segments.SelectedSegment ? $"*{s.Text}*" : s.Text)), segments);
                    break;
                default:
                    DrawRow(view, indent, view);
                    break;
            }
        }

        /// <summary>One numbered line with the texts of a list row or a tappable view, then the controls inside it.</summary>
        void DrawRow(object row, string indent, object target)
        {
            var texts = new List<string>();
            var controls = new List<View>();
            switch (row)
            {
                case TextCell cell: texts.Add(cell.Text); texts.Add(cell.Detail); break;
                case SwitchCell cell: texts.Add(cell.Text + (cell.On ? " on" : " off")); break;
                case ViewCell cell: Collect(cell.View, texts, controls); break;
                case View view:
                    texts.Add(Text(view));
                    foreach (View child in ((IElementController)view).LogicalChildren.OfType<View>()) Collect(child, texts, controls);
                    break;
            }
            Item(indent, string.Join(" | ", texts.Where(t => !string.IsNullOrEmpty(t))), target is ListView ? (object)Tuple.Create(target, row) : target is ItemsView ? Tuple.Create(target, ((Element)row).BindingContext) : target);
            foreach (View control in controls) DrawControl(control, indent + "    ");
        }

        static void Collect(View view, List<string> texts, List<View> controls)
        {
            if (view == null || !view.IsVisible) return;
            if (Interactive(view)) { controls.Add(view); return; }
            texts.Add(Text(view));
            foreach (View child in ((IElementController)view).LogicalChildren.OfType<View>()) Collect(child, texts, controls);
        }

        /// <summary>The view an item's template makes for a CollectionView item, made once per item.</summary>
        View ItemView(ItemsView items, object item)
        {
            Dictionary<object, View> views = _itemViews.GetOrCreateValue(items);
            if (!views.TryGetValue(item, out View view))
            {
                DataTemplate template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                // Each item's view is made once and kept as long as the CollectionView lives,
                // where the device makes views only for the rows on screen and reuses them while
                // scrolling.
                view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                view.Parent = items;
                views[item] = view;
            }
            return view;
        }

        object Target(string number)
        {
            if (int.TryParse(number, out int n) && n >= 1 && n <= _targets.Count) return _targets[n - 1];
            Console.WriteLine($"? no item {number}; 'show' numbers the items");
            return null;
        }

        public void Tap(string number)
        {
            switch (Target(number))
            {
                case Button button when !button.IsEnabled: Console.WriteLine("? disabled"); break;
                // Only Clicked is raised, without the Pressed and Released that a touch on the
                // device's button also raises.
                case Button button: ((IButtonController)button).SendClicked(); break;
                case ToolbarItem tool: ((IMenuItemController)tool).Activate(); break;
                case MasterDetailPage md: md.IsPresented = !md.IsPresented; break;
                case FlyoutPage fp: fp.IsPresented = !fp.IsPresented; break;
                case Page tab: ((TabbedPage)tab.Parent).CurrentPage = tab; break;
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; break;
                case CheckBox check: check.IsChecked = !check.IsChecked; break;
                case GesturesView gestures: gestures.ProcessGesture(GestureType.SingleTap); break;
                case Tuple<object, object> row when row.Item1 is ListView list:
                    if (row.Item2 is SwitchCell switchCell) switchCell.On = !switchCell.On;
                    list.NotifyRowTapped(list.TemplatedItems.IndexOf((Cell)row.Item2), (Cell)row.Item2);
                    break;
                case Tuple<object, object> row when row.Item1 is SelectableItemsView items:
                    // A tap sets SelectedItem even in Multiple mode, where a tap on the device
                    // adds the item to SelectedItems instead.
                    if (items.SelectionMode != SelectionMode.None) items.SelectedItem = row.Item2;
                    break;
                case View view:
                    // Each tap recognizer fires once, whatever its NumberOfTapsRequired, where the
                    // device waits for that many taps.
                    foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
                    break;
            }
        }

        public void Type(string number, string text)
        {
            object target = Target(number);
            // The whole text is set in one step, so TextChanged comes once and Completed is never
            // sent, where the device changes the text key by key and sends Completed on the
            // keyboard's done key.
            if (target is InputView input) input.Text = text;
            else if (target != null) Console.WriteLine("? not a text field");
        }

        public void Pick(string number, string index)
        {
            object target = Target(number);
            if (!int.TryParse(index, out int i)) Console.WriteLine("? pick N INDEX");
            else if (target is Picker picker) picker.SelectedIndex = i;
            else if (target is Segments segments) segments.SelectedSegment = i;
            else if (target != null) Console.WriteLine("? not a picker");
        }

        /// <summary>
        /// A finger put down and lifted at pixel X,Y of the last drawn canvas that takes touches (a
        /// popup's lies above the page's). A canvas that came after its page was laid out is laid out
        /// first, as the device has done before any touch, so it has its size and picture.
        /// </summary>
        public void Touch(string x, string y)
        {
            if (_canvas == null || !int.TryParse(x, out int px) || !int.TryParse(y, out int py)) { Console.WriteLine("? touch X Y: pixels on a drawn canvas"); return; }
            Element page = _canvas;
            while (!(page is Page)) page = page.Parent;
            if (_canvas.Width <= 0) LayOut((Page)page);
            var touch = (SkiaSharp.Views.Forms.ISKCanvasViewController)_canvas;
            // Only Pressed and Released at the same point are sent, with no Moved between them, so
            // a drag cannot be made here as a finger makes it on the device.
            touch.OnTouch(new SkiaSharp.Views.Forms.SKTouchEventArgs(1, SkiaSharp.Views.Forms.SKTouchAction.Pressed, new SkiaSharp.SKPoint(px, py)));
            touch.OnTouch(new SkiaSharp.Views.Forms.SKTouchEventArgs(1, SkiaSharp.Views.Forms.SKTouchAction.Released, new SkiaSharp.SKPoint(px, py)));
        }

        /// <summary>The canvas with its size in pixels and the colours of its last picture, counted on every 8th pixel.</summary>
        static string Picture(SkiaSharp.Views.Forms.SKCanvasView canvas)
        {
            if (canvas.Surface == null) return "(canvas)";
            using (SkiaSharp.SKImage image = canvas.Surface.Snapshot())
            using (SkiaSharp.SKBitmap bitmap = SkiaSharp.SKBitmap.FromImage(image))
            {
                var colours = new HashSet<SkiaSharp.SKColor>();
                for (int y = 0; y < bitmap.Height; y += 8)
                    for (int x = 0; x < bitmap.Width; x += 8) colours.Add(bitmap.GetPixel(x, y));
                return $"(canvas {bitmap.Width}x{bitmap.Height}, {colours.Count} colours)";
            }
        }

        /// <summary>Lays a page out on the whole screen, as its renderer does when it comes on.</summary>
        static void LayOut(Page page)
        {
            Render(page);
            // The page gets the whole scaled screen, where on the device the status bar, and any
            // navigation bar or tabs around the page, take part of it.
            page.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
        }

        /// <summary>Marks the views as the renderers do when they take them on, so Forms lays them out.</summary>
        static void Render(Element element)
        {
            if (element is VisualElement view) view.IsPlatformEnabled = true;
            foreach (Element child in ((IElementController)element).LogicalChildren) Render(child);
        }

        /// <summary>The back key: closes a popup, the side menu or a modal page, else the app's pages handle it.</summary>
        public void Back()
        {
            Page main = _app.MainPage;
            // A popup or modal page is closed without first calling its SendBackButtonPressed, so
            // an OnBackButtonPressed override cannot keep it open here as it can on the device.
            if (PopupNavigation.Instance.PopupStack.Count > 0) PopupNavigation.Instance.PopAsync();
            else if (main is MasterDetailPage md && md.IsPresented) md.IsPresented = false;
            else if (main is FlyoutPage fp && fp.IsPresented) fp.IsPresented = false;
            else if (main.Navigation.ModalStack.Count > 0) main.Navigation.PopModalAsync();
            else if (!main.SendBackButtonPressed()) Console.WriteLine("? nothing to go back to");
        }
    }
}
