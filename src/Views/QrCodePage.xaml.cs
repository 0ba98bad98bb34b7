/*
 * Shows the current order as a QR code, regenerated from Globali's order data each time the page
 * appears. The view model is shared through Globali. The done handler clears the order and
 * navigates home.
 */
using TalleRex.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace TalleRex.Views;

public partial class QrCodePage : ContentPage
{
    private QrCodeViewModel _viewModel;

    public QrCodePage()
    {
        // Set before InitializeComponent so XAML bindings resolve against the shared view model
        // from the start.
        BindingContext = _viewModel = Globali.qrCodeViewModel;
        InitializeComponent();
        On<iOS>().SetUseSafeArea(true);
    }

    public void onFatto(Object sender, EventArgs args) {
        Globali.ordineViewModel.resetOrdine();
        Globali._appShell.GoToHome();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        _viewModel.QrString = Globali.OrdineToQrString();


        // Generate QR code bitmap
        var qrGenerator = new QRCoder.QRCodeGenerator();
        // Level L uses the least error correction, giving the smallest code for long strings.
        var qrCodeData = qrGenerator.CreateQrCode(_viewModel.QrString, QRCoder.QRCodeGenerator.ECCLevel.L);
        var qrCode = new QRCoder.PngByteQRCode(qrCodeData);
        var qrCodeBytes = qrCode.GetGraphic(pixelsPerModule: 20);

        // Set the Image source
        QrCodeImage.Source = ImageSource.FromStream(() => new MemoryStream(qrCodeBytes));
    }
}
