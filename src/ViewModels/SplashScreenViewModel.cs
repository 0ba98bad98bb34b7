namespace TalleRex.ViewModels
{
    using TalleRex.Models;
    using Microsoft.Maui.Controls;
    using System;

    class SplashScreenViewModel : BaseViewModel
    {
        public int WebSiteResult
        {
            get => _webSiteResul;
            set => SetProperty(ref _webSiteResul, value);
        }
        public string Msg
        {
            get => _msg;
            set => SetProperty(ref _msg, value);
        }
        String _msg= "Download menu in corso...";
        private int _webSiteResul = 3;
        public SplashScreenViewModel() { }

    }
}
