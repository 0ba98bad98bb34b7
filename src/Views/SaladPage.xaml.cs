/*
 * Runs a salad ordering page whose tap handlers change item quantities on a view model built with
 * the "SALAD" key, recompute the selected total after each change, clear the selection, or add the
 * order and return to the previous page.
 */
using TalleRex.Models;
using TalleRex.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace TalleRex.Views;

public partial class SaladPage : ContentPage
{
    private GenericItemViewModel _viewModel;

    public SaladPage()
    {
        BindingContext = _viewModel = new GenericItemViewModel("SALAD");
        InitializeComponent();
        On<Microsoft.Maui.Controls.PlatformConfiguration.iOS>().SetUseSafeArea(true);
    }

    async void onSottrai(object sender, EventArgs args)
    {
        // The sender must be an Image bound to a GenericItem, or this cast throws.
        var item = (GenericItem)((Image)sender).BindingContext;
        // Quantity stops at zero, so tapping minus at 0 leaves it at 0.
        if (item.Quantita > 0)
            item.Quantita -= 1;
        _viewModel.getCalcolaTotaleSelezionato();
    }

    async void onSomma(object sender, EventArgs args)
    {
        var item = (GenericItem)((Image)sender).BindingContext;
        item.Quantita += 1;
        _viewModel.getCalcolaTotaleSelezionato();
    }

    async void onAzzera(object sender, EventArgs args)
    {
        _viewModel.Azzera();
    }

    async void onAggiungi(object sender, EventArgs args)
    {
        // The order is added before navigating back.
        _viewModel.AggiungiOrdine("SALAD");
        await Shell.Current.GoToAsync("..");
    }

    private async void OnIndietroTapped(object sender, EventArgs e)
    {
          await Shell.Current.GoToAsync("..");
    }
}
