// Stand-in for the Acr.UserDialogs package (not served): dialogs print to standard output and take
// their answer as one line from UserDialogs.Input, the way the phone host reads its commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Alert(AlertConfig config);
        void ActionSheet(ActionSheetConfig config);
        void Confirm(ConfirmConfig config);
        void Prompt(PromptConfig config);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
        void Toast(string title, TimeSpan? dismissTimer = null);
    }

    public enum MaskType { Black, Clear, Gradient, None }

    public enum InputType { Default, Number, DecimalNumber }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new ConsoleUserDialogs();

        /// <summary>Where the answers come from: one line per dialog.</summary>
        public static TextReader Input { get; set; } = Console.In;
    }

    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
    }

    public class ActionSheetOption
    {
        /// <summary>
        /// This stub drops the icon argument, unlike the library's option, which keeps the icon for
        /// display.
        /// </summary>
        public ActionSheetOption(string text, Action action = null, string icon = null)
        {
            Text = text;
            Action = action;
        }

        public string Text { get; set; }
        public Action Action { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public ActionSheetOption Cancel { get; set; }
        public IList<ActionSheetOption> Options { get; } = new List<ActionSheetOption>();

        public ActionSheetConfig SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public ActionSheetConfig Add(string text, Action action = null, string icon = null)
        {
            Options.Add(new ActionSheetOption(text, action, icon));
            return this;
        }
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public Action<bool> OnAction { get; set; }
    }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public InputType InputType { get; set; }
        public Action<PromptResult> OnAction { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }
        public string Text { get; }
        public string Value => Text;
    }

    public static class ToastConfig
    {
        public static System.Drawing.Color? DefaultBackgroundColor { get; set; }
        public static System.Drawing.Color? DefaultMessageTextColor { get; set; }
    }

    /// <summary>
    /// Dialogs that ask open on the UI thread, as on the device. Each prints its title, text and
    /// numbered choices and reads one line: the number of a choice; anything else, or the end of
    /// the input, dismisses it. A prompt takes "1 TEXT" (OK with TEXT), "1" (OK with the text
    /// shown) or "0" (cancel); its input type keeps only the characters its keyboard can type.
    /// </summary>
    internal class ConsoleUserDialogs : IUserDialogs
    {
        public void Alert(AlertConfig config)
        {
            Console.WriteLine($"[alert] {Join(config.Title, config.Message)} [{config.OkText}]");
        }

        public void ActionSheet(ActionSheetConfig config)
        {
            OnUiThread(() =>
            {
                Console.WriteLine($"[action sheet] {config.Title}");
                for (int i = 0; i < config.Options.Count; i++)
                    Console.WriteLine($"  {i + 1}. {config.Options[i].Text}");
                if (config.Cancel != null)
                    Console.WriteLine($"  0. {config.Cancel.Text}");
                int choice = ReadChoice();
                if (choice >= 1 && choice <= config.Options.Count)
                    config.Options[choice - 1].Action?.Invoke();
                else
                    config.Cancel?.Action?.Invoke();
            });
        }

        public void Confirm(ConfirmConfig config)
        {
            OnUiThread(() =>
            {
                Console.WriteLine($"[confirm] {Join(config.Title, config.Message)}");
                Console.WriteLine($"  1. {config.OkText}");
                Console.WriteLine($"  0. {config.CancelText}");
                config.OnAction?.Invoke(ReadChoice() == 1);
            });
        }

        public void Prompt(PromptConfig config)
        {
            OnUiThread(() =>
            {
                Console.WriteLine($"[prompt] {config.Title} [{config.Text}]");
                Console.WriteLine($"  1 TEXT. {config.OkText}");
                Console.WriteLine($"  0. {config.CancelText}");
                string line = UserDialogs.Input.ReadLine()?.Trim();
                if (line == "1")
                    config.OnAction?.Invoke(new PromptResult(true, config.Text ?? string.Empty));
                else if (line != null && line.StartsWith("1 "))
                    config.OnAction?.Invoke(new PromptResult(true, Typed(line.Substring(2), config.InputType)));
                else
                    config.OnAction?.Invoke(new PromptResult(false, config.Text));
            });
        }

        /// <summary>
        /// This stub only prints the title and ignores the mask, whereas the library shows a
        /// loading dialog.
        /// </summary>
        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            Console.WriteLine($"[loading] {title}");
        }

        /// <summary>
        /// This stub leaves the body empty, whereas the library hides the loading dialog that
        /// ShowLoading opened.
        /// </summary>
        public void HideLoading()
        {
        }

        /// <summary>
        /// This stub prints the title and ignores dismissTimer, whereas the library shows a toast
        /// that closes by itself.
        /// </summary>
        public void Toast(string title, TimeSpan? dismissTimer = null)
        {
            Console.WriteLine($"[toast] {title}");
        }

        private static void OnUiThread(Action show)
        {
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(show);
            else
                show();
        }

        private static int ReadChoice()
        {
            return int.TryParse(UserDialogs.Input.ReadLine()?.Trim(), out int choice) ? choice : -1;
        }

        private static string Join(string title, string message)
        {
            return string.IsNullOrEmpty(title) ? message : $"{title}: {message}";
        }

        /// <summary>Number keeps digits; DecimalNumber keeps digits and the first '.'.</summary>
        private static string Typed(string text, InputType inputType)
        {
            if (inputType == InputType.Default)
                return text;
            var kept = new StringBuilder();
            foreach (char c in text)
                if ((c >= '0' && c <= '9') || (c == '.' && inputType == InputType.DecimalNumber && kept.ToString().IndexOf('.') < 0))
                    kept.Append(c);
            return kept.ToString();
        }
    }
}
