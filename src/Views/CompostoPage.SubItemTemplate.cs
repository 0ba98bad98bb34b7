/*
 * Builds the row template for sub-items. Each row is a white grid with a name, a euro-formatted
 * price and a tappable image, all bound to the item. The row's visibility follows the item's
 * isVisible value. A single tap on the image calls OnCarneTapped, passing the item's Id.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using TalleRex.Models;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using System.Net.Http;

namespace TalleRex.Views;

public partial class CompostoPage : ContentPage
{
    private DataTemplate CreateSubItemTemplate()
    {
        // The factory runs once per rendered item, so each row gets its own grid, labels and
        // recognizer, and each binding resolves against that item's BindingContext.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Colors.White
            };
            // Because visibility is bound, the data can hide a row by changing isVisible.
            grid.SetBinding(VisualElement.IsVisibleProperty, "isVisible");
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            // Star widths split the row 7:2:1. On a 300-unit width, the name gets 210, the price
            // 60 and the image 30.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var nameLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
                TextColor = Colors.Black,
                FontFamily = "Inter-Regular",
                Margin = new Thickness(5, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            nameLabel.SetBinding(Label.TextProperty, "nome");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            grid.Children.Add(nameLabel);

            var priceLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
                TextColor = Colors.Black,
                FontFamily = "Inter_Bold",
                VerticalOptions = LayoutOptions.Center
            };
            // The format rounds to two decimals after a literal euro sign and space, so 4.567
            // shows as "€ 4.57". The decimal separator follows the current culture.
            priceLabel.SetBinding(Label.TextProperty, new Binding("prezzo", stringFormat: "{0:€ 0.00}"));
            Grid.SetRow(priceLabel, 0);
            Grid.SetColumn(priceLabel, 1);
            grid.Children.Add(priceLabel);

            var image = new Image
            {
                Margin = new Thickness(0, 2, 0, 0)
            };
            image.SetBinding(Image.SourceProperty, "ImageUrl");
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 2);

            var tap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // The tap handler receives the item's Id through TappedEventArgs.Parameter.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Id");
            // Only the image takes taps; the name and price labels have no recognizer.
            tap.Tapped += OnCarneTapped;
            image.GestureRecognizers.Add(tap);
            grid.Children.Add(image);

            return grid;
        });
    }
}
