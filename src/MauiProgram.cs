/*
 * Builds the MAUI app, setting App as the root type and registering three bundled fonts under
 * aliases.
 */
namespace TalleRex
{
    using TalleRex.Models;
    using TalleRex.ViewModels;
    using Microsoft.Extensions.Logging;

    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder
                .UseMauiApp<App>()
                .ConfigureFonts(fonts => {
                    // Each font is referenced elsewhere as a FontFamily value by its second
                    // argument, the alias, rather than by its file name.
                    fonts.AddFont("Inter-Regular.ttf", "Inter_Regular");
                    fonts.AddFont("Inter-Bold.ttf", "Inter_Bold");
                    fonts.AddFont("BobbyJonesSoft-Regular.otf", "BobbyJones");
                });
            
            return builder.Build();
        }
    }
}
