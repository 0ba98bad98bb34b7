using TalleRex.Models;
using TalleRex.Views;

namespace TalleRex.Tests
{
    /// <summary>TalleRex as the README starts it: on the stand-in phone, pointed at the server stand-in.</summary>
    static class Avvio
    {
        /// <summary>A new start of the app, with Globali as a new start of the process has it.</summary>
        public static Phone.Phone Telefono()
        {
            // Globali is static and outlives each test. These fields are reset because choosing a
            // branch appends to sitoImmagini and sets sedeScelta.
            Globali.sitoImmagini = Globali.appData + "immaginiZENDAREN/";
            Globali.sedipath = Globali.appData + "listasedi.json";
            Globali.folderMenu = Globali.appData;
            Globali.sedeScelta = -1;
            Globali.ordineViewModel.resetOrdine();
            return Phone.Phone.Start(typeof(MauiProgram).Assembly);
        }

        /// <summary>The app started and the branch chosen from the list.</summary>
        public static Phone.Phone Sede(string nome)
        {
            var telefono = Telefono();
            // Taps the "item" whose bound SedeZendaren has exactly that sede.
            telefono.Tocca<SedeZendaren>("item", s => s.sede == nome);
            return telefono;
        }

        /// <summary>The branch's menu downloaded and cleaned by the app, without the screens.</summary>
        public static async Task Menu(int sede)
        {
            Globali.sitoImmagini = Globali.appData + "immaginiZENDAREN/";
            Globali.sedeScelta = sede;
            Globali.ordineViewModel.resetOrdine();
            // Expects 0: download, parse and cleanup all succeeded and no update was asked for.
            Assert.Equal(0, await new ScegliSede().DownloadMenuFile(Globali.appData + $"menugino{sede}.xml"));
        }

        /// <summary>The one button on the screen now whose text starts so, as the screen describes it.</summary>
        public static string Bottone(this Phone.Phone telefono, string inizio)
        {
            // Screen() refreshes Tappables first. Single throws on no match or on more than one.
            telefono.Screen();
            return telefono.Tappables.Single(t => t.StartsWith("button \"" + inizio));
        }

        /// <summary>Taps the one thing on the screen whose description holds that text.</summary>
        public static void Tocca(this Phone.Phone telefono, string cosa) => telefono.Tap((what, _) => what.Contains(cosa));

        /// <summary>Taps the one thing whose description holds that text, in the row of the item that fits.</summary>
        public static void Tocca<T>(this Phone.Phone telefono, string cosa, Func<T, bool> riga) =>
            telefono.Tap((what, element) => what.Contains(cosa) && element.BindingContext is T item && riga(item));
    }
}
