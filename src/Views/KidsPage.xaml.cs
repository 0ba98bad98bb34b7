/*
 * Adjusts quantities of KIDS items from image taps, recalculates the selected total after each
 * change, and adds the order before returning to the previous page. A single view model backs all
 * handlers.
 */
using TalleRex.Models;
using TalleRex.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace TalleRex.Views
{
	public partial class KidsPage : ContentPage
	{
		private GenericItemViewModel _viewModel;

		public KidsPage()
		{
			BindingContext = _viewModel = new GenericItemViewModel("KIDS");
			InitializeComponent();
			On<iOS>().SetUseSafeArea(true);
		}

		private async void onSottrai(object sender, System.EventArgs args)
		{
			// The sender must be an Image bound to a GenericItem, or the cast throws.
			var item = (GenericItem)((Image)sender).BindingContext;
			// Quantity stops at zero, but the total is still recalculated.
			if (item.Quantita > 0)
			{
				item.Quantita--;
			}
			_viewModel.getCalcolaTotaleSelezionato();
		}

		private async void onSomma(object sender, System.EventArgs args)
		{
			var item = (GenericItem)((Image)sender).BindingContext;
			item.Quantita++;
			_viewModel.getCalcolaTotaleSelezionato();
		}

		private async void onAggiungi(object sender, System.EventArgs args)
		{
			_viewModel.AggiungiOrdine("KIDS");
			await Shell.Current.GoToAsync("..");
		}

		private async void OnIndietroTapped(object sender, System.EventArgs e)
		{
			await Shell.Current.GoToAsync("..");
		}
	}
}
