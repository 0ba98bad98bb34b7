/*
 * Holds the string to render as a QR code and an order total for binding, with the code's size
 * read from Globali on each access.
 */
namespace TalleRex.ViewModels
{
    using QRCoder;
    using Microsoft.Maui;

    class QrCodeViewModel : BaseViewModel
    {
        private string _qrString;
        public string QrString
        {
            get => _qrString;
            set => SetProperty(ref _qrString, value);
        }
        public int DimQrCode
        {
            get => Globali.dimQrCode;
        }
        private double _totale;
        public double Totale
        {
            get => _totale;
            set => SetProperty(ref _totale, value);
        }
        public QrCodeViewModel()
        {
           
        }
    }
}
