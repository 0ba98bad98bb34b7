/*
 * Shows the items of a view model created with "IMMORTALE"; the plus and minus taps change an
 * item's Quantita and then have the view model recalculate the selected total.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Layouts;
using TalleRex.Models;
using TalleRex.ViewModels;

namespace TalleRex.Views;

public partial class PaninoPage : ContentPage
{
    GenericItemViewModel _viewModel;
    public PaninoPage()
	{
		// The view model becomes the binding context before the XAML loads, and _viewModel keeps
		// it for the handlers.
		BindingContext = _viewModel = new GenericItemViewModel("IMMORTALE");
		InitializeComponent();
        On<iOS>().SetUseSafeArea(true);
    }

    private async void OnIndietroTapped(object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("..");
    }

    private async void onSottrai(object sender, EventArgs args)
    {
        // The sender must be an Image bound to a GenericItem, or the casts throw.
        GenericItem item = (GenericItem)((Image)sender).BindingContext;
        // This keeps Quantita from going below zero.
        if (item.Quantita > 0)
        {
            item.Quantita--;
        }
        _viewModel.getCalcolaTotaleSelezionato();
    }

    private async void onSomma(object sender, EventArgs args)
    {
        GenericItem item = (GenericItem)((Image)sender).BindingContext;
        item.Quantita++;
        _viewModel.getCalcolaTotaleSelezionato();
    }

    private async void onAggiungi(object sender, EventArgs args)
    {
        // Adds the order before leaving the page.
        _viewModel.AggiungiOrdine("IMMORTALE");
        await Shell.Current.GoToAsync("..\\..");
    }

}
