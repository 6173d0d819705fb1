/*
 * Page that binds to a fresh roller view model and hands each tapped roller, with this page's
 * navigation, to that view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DradaRex.Trade;
using DradaRex.Trade.Models;
using DradaRex.BO;

namespace DradaRex.BO {
	public partial class PositionRollersPage : ContentPage {

		public PositionRollersPage() {

			InitializeComponent();

			this.BindingContext = new PositionRollersPageViewModel();

		}

		void listviewRollers_ItemTapped(object sender, ItemTappedEventArgs e) {

			// Taps on anything other than a BinaryPositionRoller are ignored.
			if (e.Item is BinaryPositionRoller item) {
				((PositionRollersPageViewModel)this.Content.BindingContext).DoViewPositionRoller(item, this.Navigation);
			}

			// Clears the selection so the tapped row isn't left highlighted.
			this.listviewRollers.SelectedItem = null;	// Deselect item

		}

	}

}
