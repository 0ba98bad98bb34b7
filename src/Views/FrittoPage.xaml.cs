/*
 * Handles one product list for the "FRITTO" category. Image taps change a bound item's quantity,
 * and then the view model recalculates the selected total. Adding records the order and then
 * navigates back.
 */
using TalleRex.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using TalleRex.Models;

namespace TalleRex.Views;

public partial class FrittoPage : ContentPage
{
    private GenericItemViewModel? _viewModel;

    public FrittoPage()
    {
        // The view model is set as the binding context before InitializeComponent, so the XAML
        // bindings find it as soon as they are created.
        BindingContext = _viewModel = new GenericItemViewModel("FRITTO");
        InitializeComponent();

        this.On<iOS>().SetUseSafeArea(true);

    }
    async void onSottrai(object sender, EventArgs args)
    {
        // The tapped Image carries its row's GenericItem as its BindingContext.
        var model = (GenericItem)(((Image)sender).BindingContext);

        // Quantities stop at zero, so a tap at 0 leaves it at 0.
        if(model.Quantita > 0)
            model.Quantita--;

        _viewModel.getCalcolaTotaleSelezionato();
    }

    async void onSomma(object sender, EventArgs args)
    {
        var model = (GenericItem)(((Image)sender).BindingContext);
        model.Quantita++;

        _viewModel.getCalcolaTotaleSelezionato();
    }
    
    async void onAzzera(object sender, EventArgs args)
    {        
        _viewModel.Azzera();
    }

    async void onAggiungi(object sender, EventArgs args)
    {
        
        // The order is recorded before the page is popped.
        _viewModel.AggiungiOrdine("FRITTO");

        await Shell.Current.GoToAsync("..");
    }

    async private void OnIndietroTapped(object? sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("..");

    }

}
