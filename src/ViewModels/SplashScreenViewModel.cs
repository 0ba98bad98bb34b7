/*
 * Exposes a status message and a numeric site result to the splash screen; the message starts as a
 * download notice and the result starts at 3.
 */
namespace TalleRex.ViewModels
{
    using TalleRex.Models;
    using Microsoft.Maui.Controls;
    using System;

    class SplashScreenViewModel : BaseViewModel
    {
        public int WebSiteResult
        {
            get => _webSiteResult;
            set => SetProperty(ref _webSiteResult, value);
        }
        public string Msg
        {
            get => _msg;
            set => SetProperty(ref _msg, value);
        }
        String _msg= "Download menu in corso...";
        private int _webSiteResult = 3;
        public SplashScreenViewModel() { }

    }
}
