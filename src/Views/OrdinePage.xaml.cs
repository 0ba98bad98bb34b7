/*
 * Code-behind for the order screen, bound to the view model taken from Globali.ordineViewModel.
 * Tap handlers on item images change a line's quantity and then have the view model recompute the
 * total. Other handlers reset the order and go home, open the QR screen, or go back.
 */
using TalleRex.Models;
using TalleRex.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using System;
using System.Collections.Generic;

namespace TalleRex.Views;

public partial class OrdinePage : ContentPage
{
    OrdineViewModel _viewModel;



    public OrdinePage()
 
    {
        // The view model is assigned before InitializeComponent, so the XAML bindings are created
        // with it already in place.
        BindingContext = _viewModel = Globali.ordineViewModel;
        InitializeComponent();
        On<iOS>().SetUseSafeArea(true);
    }
    private async void onSottrai(object sender, EventArgs args)
    {
        var elemento=(ElementoOrdine)((Image)sender).BindingContext; 
        // Quantity never goes below zero. An item at 1 drops to 0 and is then removed from the
        // order.
        if(elemento.Quantita>0)
            elemento.Quantita--;    
        if (elemento.Quantita == 0)
            _viewModel.ordine.Remove(elemento);
        _viewModel.RicalcolaTotale();
    }

    private async void onSomma(object sender, EventArgs args)
    {
       var elemento = (ElementoOrdine)((Image)sender).BindingContext;
        elemento.Quantita++;
        _viewModel.RicalcolaTotale();
    }

    private async void OnAzzera(object sender, EventArgs args)
    {
        _viewModel.resetOrdine();
        Globali._appShell.GoToHome();
    }

    private async void onQrGenerate(object sender, EventArgs args)
    {
        Globali._appShell.GoToQr();

    }

  
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // The total is recomputed every time the page is shown.
        _viewModel.RicalcolaTotale();

    }
    private async void OnIndietroTapped(object sender, EventArgs e)
    {
        // ".." pops one level of Shell navigation.
        await Shell.Current.GoToAsync("..");

    }

}
