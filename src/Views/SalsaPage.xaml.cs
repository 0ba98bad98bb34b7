/*
 * Code-behind for a page that adjusts quantities of "SALSA" items and then adds them as an order
 * or clears them. Each tap handler changes the item bound to the tapped image and then has the
 * shared view model recompute the selected total.
 */
using TalleRex.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace TalleRex.Views;

public partial class SalsaPage : ContentPage
{
    private GenericItemViewModel _viewModel;

    public SalsaPage()
    {
        _viewModel = new GenericItemViewModel("SALSA");
        BindingContext = _viewModel;
        InitializeComponent();
        On<Microsoft.Maui.Controls.PlatformConfiguration.iOS>().SetUseSafeArea(true);
    }
    private async void onSottrai(object sender, EventArgs args)
    {
        var item = ((Image)sender).BindingContext as Models.GenericItem;
        // Quantity is clamped at zero: tapping minus on 0 leaves it at 0, but the total is still
        // recomputed.
        if (item.Quantita > 0)
        {
            item.Quantita--;
        }
        _viewModel.getCalcolaTotaleSelezionato();
    }

    private async void onSomma(object sender, EventArgs args)
    {
        var item = ((Image)sender).BindingContext as Models.GenericItem;
        item.Quantita++;
        _viewModel.getCalcolaTotaleSelezionato();
    }
    private async void onAzzera(object sender, EventArgs args)
    {
        _viewModel.Azzera();
    }
    private async void onAggiungi(object sender, EventArgs args)
    {
        _viewModel.AggiungiOrdine("SALSA");
        // The order is added before navigating back one level.
        await Shell.Current.GoToAsync("..");
    }

    private async void OnIndietroTapped(object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("..");
    }
}
