/*
 * Lets the user pick quantities of "BIBITA" items through a view model that also serves as the
 * page's binding context. Tapping an item's image adds or removes one unit and then recomputes the
 * selected total. Adding the order or tapping back returns to the previous Shell page.
 */
using TalleRex.ViewModels;
using TalleRex.Models;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
namespace TalleRex.Views
{
    public partial class BibitaPage : ContentPage
    {
        private GenericItemViewModel _viewModel;
        public BibitaPage()
        {
            // The same instance is kept in _viewModel so the event handlers can call it directly.
            BindingContext= _viewModel= new GenericItemViewModel("BIBITA");
            InitializeComponent();
            this.On<iOS>().SetUseSafeArea(true);
        }

        private async void onSottrai(object sender, EventArgs args)
        {
            // The tapped Image's BindingContext is the row's GenericItem; the cast throws for any
            // other sender.
            var rec= (GenericItem)((Image)sender).BindingContext;
            // Keeps quantity at zero or above: tapping at 0 leaves 0, yet the total is still
            // recomputed.
            if(rec.Quantita > 0) {
                rec.Quantita--;
            }
            _viewModel.getCalcolaTotaleSelezionato();
        }

        private async void onSomma(object sender, EventArgs args)
        {
            var rec= (GenericItem)((Image)sender).BindingContext;
            rec.Quantita++;
            _viewModel.getCalcolaTotaleSelezionato();
        }

        private async void onAzzera(object sender, EventArgs args)
        {
            _viewModel.Azzera();
        }

        private async void onAggiungi(object sender, EventArgs args)
        {
            // The order is added before navigating back.
            _viewModel.AggiungiOrdine("BIBITA");
            await Shell.Current.GoToAsync("..");
        }
        private async void OnIndietroTapped(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("..");
        }
    }
}
