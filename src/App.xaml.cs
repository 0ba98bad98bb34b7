/*
 * Starts the app on a splash screen, then on start computes layout sizes from the main display and
 * downloads a JSON list of locations. The sizes go into static fields of Globali, and the parsed
 * list goes into the shared location-choice view model. The splash view model's message reports
 * the outcome, and only a successful download swaps the main page for the location chooser.
 */
using TalleRex.Models;
using TalleRex.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

namespace TalleRex;
public partial class App : Application
{
    public App()
    {
        InitializeComponent();
        MainPage = new SplashScreen();
    }

    public void InizializzaDimensioni()
    {
        DisplayInfo info = DeviceDisplay.MainDisplayInfo;
        // Raw pixels divided by density give device-independent units, truncated to whole numbers;
        // for example, a width of 1080 at density 3 gives 360.
        Globali.HEIGHT_DISPLAY = (int)Math.Truncate(info.Height / info.Density);
        Globali.WIDTH_DISPLAY = (int)Math.Truncate(info.Width / info.Density);
        Globali.altezzaTop = (int)Math.Truncate((info.Width / info.Density) / 2.37);
        Globali.larghezzaTop = (int)Math.Truncate(info.Width / info.Density);
        // With a 360-unit width, 360 / 9 * 2.7 = 108, and subtracting 10 gives 98.
        Globali.larghezzaImmagineLista = (int)Math.Truncate((info.Width / info.Density / 9) * 2.7) - 10;
        Globali.larghezzaMenu = (int)Math.Truncate(info.Width / info.Density * 0.9);
        Globali.larghezzaTastoAggiungi = (int)Math.Truncate(info.Width / info.Density * 0.07);
        Globali.dimQrCode = (int)Math.Truncate(info.Width / info.Density * 0.6);
    }
    protected async override void OnStart()
    {
        // Sizes are computed before the download, so they are set even when the download fails.
        InizializzaDimensioni();
        int dowloadSedi = await DownloadListaSedi(Globali.sedipath);
        if(dowloadSedi == 0)
        {
            Globali._splascreenVM.Msg = "Download sedi completato al 100%";
            MainPage = new ScegliSede();
        }
        if(dowloadSedi == 1)
        {
            Globali._splascreenVM.Msg = "Download sedi non riuscito";
        }
        if(dowloadSedi == 2)
        {
            Globali._splascreenVM.Msg = "Devi aggiornare l'app";
        }

    }


    public async Task<int> DownloadListaSedi(string url)
    {
        string datasedi = "";
        try
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
                datasedi = await client.GetStringAsync(Globali.sedipath);
                Globali._scegliSedeViewModel.ListaSedi = JsonSerializer.Deserialize<System.Collections.Generic.List<SedeZendaren>>(datasedi);
            }

        }
        catch (Exception)
        {
            return 1;
        }

        return 0;

    }
}
