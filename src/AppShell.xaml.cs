/*
 * Sets up the app's Shell navigation: it registers the pages that can be pushed by route, exposes
 * itself through a static field, and offers methods that switch the selected tab.
 */
namespace TalleRex;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        // Each route name is the page's class name, so navigation by that name must happen after
        // this constructor has run.
        Routing.RegisterRoute(nameof(Views.MenuPage), typeof(Views.MenuPage));
        Routing.RegisterRoute(nameof(Views.CompostoPage), typeof(Views.CompostoPage));
        Routing.RegisterRoute(nameof(Views.PaninoPage), typeof(Views.PaninoPage));
        Routing.RegisterRoute(nameof(Views.DolciPage), typeof(Views.DolciPage));
        Routing.RegisterRoute(nameof(Views.SaladPage), typeof(Views.SaladPage));
        Routing.RegisterRoute(nameof(Views.FrittoPage), typeof(Views.FrittoPage));
        Routing.RegisterRoute(nameof(Views.KidsPage), typeof(Views.KidsPage));
        Routing.RegisterRoute(nameof(Views.QrCodePage), typeof(Views.QrCodePage));
        Routing.RegisterRoute(nameof(Views.BibitaPage), typeof(Views.BibitaPage));
        Routing.RegisterRoute(nameof(Views.SalsaPage), typeof(Views.SalsaPage));
        Routing.RegisterRoute(nameof(Views.GFSelector), typeof(Views.GFSelector));
        // Other code can reach this shell through this static field to call GoToHome or GoToQr.
        Globali._appShell = this;
    }


    public void GoToHome(){
        // The tab bar and tab fields come from the XAML loaded by InitializeComponent; setting
        // CurrentItem selects a tab rather than pushing a page.
        main_tab_bar.CurrentItem = home_tab;
    }

    public void GoToQr(){
        main_tab_bar.CurrentItem = qr_tab;
    }
}
