/*
 * Navigates via Shell to CompostoPage or PaninoPage, passing IsGF from the tapped image; the view
 * model's IsComposto picks the page, and the back tap pops one level.
 */
using System;
using TalleRex.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace TalleRex.Views;

public partial class GFSelector : ContentPage
{
	private GFViewModel _viewModel;

	public GFSelector()
	{
		BindingContext = _viewModel = new GFViewModel();
		InitializeComponent();
		On<iOS>().SetUseSafeArea(true);
	}

	private async void OnIndietroTapped(object sender, EventArgs e)
	{
		await Shell.Current.GoToAsync("..");
	}

	private async void OnGFSelector(object sender, EventArgs e)
	{
		// True only when the first gesture recognizer's CommandParameter is "gf"; any other value,
		// including null, gives false.
		bool isGF = (string)((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter == "gf";
		if (_viewModel.IsComposto)
		{
			await Shell.Current.GoToAsync($"CompostoPage?IsGF={isGF}");
		}
		else
		{
			await Shell.Current.GoToAsync($"PaninoPage?IsGF={isGF}");
		}
	}
}
