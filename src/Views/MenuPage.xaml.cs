/*
 * Binds the page to a new MenuViewModel and hands each tapped menu image's item to that view
 * model.
 */
using System;
using TalleRex.Models;
using TalleRex.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace TalleRex.Views
{
    public partial class MenuPage : ContentPage
    {
        Command commandTap;
        public MenuPage()
        {
            // The view model is set before InitializeComponent, so XAML bindings resolve against
            // it when they are created.
            BindingContext = _menuViewModel = new MenuViewModel();
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);
        }

        MenuViewModel _menuViewModel;

        private void onMenuClick(object sender, EventArgs e)
        {
            // The sender must be an Image bound to a MainMenuItem; any other sender throws
            // InvalidCastException.
            MainMenuItem item = (MainMenuItem)((Image)sender).BindingContext;
            _menuViewModel.OnMenuItemSelected(item);
        }
    }
}
