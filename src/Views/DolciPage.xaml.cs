/*
 * Binds the page to a GenericItemViewModel created with "DOLCE". Tap handlers change the Quantita
 * of the GenericItem bound to the tapped image, then have the view model recompute the selected
 * total.
 */
using TalleRex.Models;
using TalleRex.ViewModels;

namespace TalleRex.Views;

public partial class DolciPage : ContentPage
{        
    private GenericItemViewModel _viewModel;

    public DolciPage()
	{
        // The binding context is set before InitializeComponent, so the XAML bindings resolve
        // against the view model as the page loads.
        BindingContext = _viewModel = new GenericItemViewModel("DOLCE");
        InitializeComponent(); 

        Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<Microsoft.Maui.Controls.PlatformConfiguration.iOS>(), true);
    }

    

    private async void onSottrai(object sender, EventArgs args)
    {
        // The sender must be an Image whose BindingContext is a GenericItem, or the cast throws.
        GenericItem model = (GenericItem)((Microsoft.Maui.Controls.Image)sender).BindingContext;
        // Keeps the quantity from going below zero: tapping at 0 leaves it at 0.
        if (model.Quantita > 0)
        {
            model.Quantita--;
        }
        _viewModel.getCalcolaTotaleSelezionato();
    }

    private async void onSomma(object sender, EventArgs args)
    {
        GenericItem model = (GenericItem)((Microsoft.Maui.Controls.Image)sender).BindingContext;
        model.Quantita++;
        _viewModel.getCalcolaTotaleSelezionato();
    }

    private void onAzzera(object sender, EventArgs args)
    {
        _viewModel.Azzera();
    }


    private async void onAggiungi(object sender, EventArgs args)
    {
        _viewModel.AggiungiOrdine("DOLCE");
        // After the order is added, ".." navigates back one level in Shell.
        await Shell.Current.GoToAsync("..");
    }

    async void OnIndietroTapped(object? sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("..");
    }


}
