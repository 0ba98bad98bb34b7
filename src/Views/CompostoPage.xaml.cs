/*
 * Code-behind for a MAUI page where the user picks ingredients and adds the composed item to a
 * global order. One CompostoViewModel per page serves as the binding context. Image tap handlers
 * read an integer id and pass it to the matching Setta...On method, checkbox changes recompute the
 * price, and the add handler wraps the view model in an ElementoOrdine before navigating back.
 */
using TalleRex.Models;
using TalleRex.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;

namespace TalleRex.Views;

/// <summary>
/// Provides a page for composing an item, updating its price and adding it to the order.
/// </summary>
public partial class CompostoPage : ContentPage
{
    public CompostoViewModel _viewModel;

    /// <summary>
	/// Initialize a new instance of the CompostoPage class.
	/// </summary>
	public CompostoPage()
    {
        // The same instance is the binding context and the target of every handler below.
        BindingContext = _viewModel = new CompostoViewModel();
        InitializeComponent();
        // Keeps the page content inside the iOS safe area; other platforms ignore this setting.
        Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<iOS>(), true);
    }

    private async void OnIndietroTapped(object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("..");
    }

    private void AggiornaPrezzo(object sender, CheckedChangedEventArgs e)
    {
        // Runs on every checked change, whether a box is being checked or unchecked.
        _viewModel.CalcolaPrezzo();
    }

    private void AggiornaGf(object sender, CheckedChangedEventArgs e)
    {
    }

    private async void onAggiungi(object sender, EventArgs e)
    {
        // The entry is built from the view model's current state, so it is added before navigation
        // leaves the page.
        Globali.AddElemToOrdine(new ElementoOrdine(_viewModel));
        await Shell.Current.GoToAsync("..\\..");
    }

    private void addCarneToItem()
    {
    }

    private void OnCarneTapped(object sender, EventArgs e)
    {
        // The sender must be an Image whose first gesture recognizer is a TapGestureRecognizer
        // holding a boxed int CommandParameter, or a cast throws InvalidCastException.
        int id = (int)((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter;
        _viewModel.SettaCarneOn(id);
    }
    private void OnFormaggiTapped(object sender, EventArgs e)
    {
        int id = (int)((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter;
        _viewModel.SettaFormaggiOn(id);
    }
    private void OnContorniTapped(object sender, EventArgs e)
    {
        int id = (int)((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter;
        _viewModel.SettaContorniOn(id);
    }
    private void OnAggiunteTapped(object sender, EventArgs e)
    {
        int id = (int)((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter;
        _viewModel.SettaAggiunteOn(id);
    }
    private void OnSalseTapped(object sender, EventArgs e)
    {
        int id = (int)((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter;
        _viewModel.SettaSalseOn(id);
    }
    private void OnSalseTapped(object sender, TappedEventArgs e)
    {

    }
}
