/*
 * Splash page that creates its view model, stores it in a shared static field and binds to it.
 */
namespace TalleRex.Views;

public partial class SplashScreen : ContentPage
{
    public int isMenuOk = 0;

    public SplashScreen()
    {
        InitializeComponent();
        // The chained assignment makes the page's binding context the same instance held in
        // Globali._splascreenVM.
        BindingContext = Globali._splascreenVM = new ViewModels.SplashScreenViewModel();
    }

    protected override void OnAppearing()
    {
      
    }
}
