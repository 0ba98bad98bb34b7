/*
 * Drives the app through the phone from a fresh start and checks its first screens: the branch
 * list once the branch file loads, the splash screen when that download fails, and where choosing
 * a branch leads, including a missing menu or one from a later version. The static Globali fields
 * outlive a test, so each test either starts from Avvio.Telefono, which resets them, or sets them
 * itself.
 */
using TalleRex.Models;
using TalleRex.Views;

namespace TalleRex.Tests
{
    public class AvvioTests
    {
        [Fact]
        public void Avvio_ScaricaLeSedi_EMostraLaLista()
        {
            var telefono = Avvio.Telefono();

            var schermo = telefono.Screen();
            Assert.IsType<ScegliSede>(telefono.Shown);
            Assert.Contains("SCEGLI IN QUALE RISTORANTE TI TROVI", schermo);
            // Exactly two tappables means the two list rows are the only things to tap, and the
            // index check shows San Vitaliano listed before angri.
            Assert.Equal(new[] { "item", "item" }, telefono.Tappables);
            Assert.True(schermo.IndexOf("San Vitaliano") < schermo.IndexOf("angri"));
        }

        [Fact]
        public void ServerIrraggiungibile_RestaLoSplash()
        {
            // Set here instead of through Avvio.Telefono, which would overwrite sedipath with the
            // reachable file, so that the branch download fails.
            Globali.sedipath = "http://127.0.0.1:1/app_data/listasedi.json";
            var telefono = Phone.Phone.Start(typeof(MauiProgram).Assembly);

            Assert.IsType<SplashScreen>(telefono.Shown);
            Assert.Contains("Download sedi non riuscito", telefono.Screen());
        }

        [Theory]
        [InlineData("San Vitaliano", 1, true)]
        [InlineData("angri", 2, false)]
        public void SceltaSede_ApreIlMenuDiQuellaSede(string sede, int id, bool composto)
        {
            var telefono = Avvio.Sede(sede);

            var schermo = telefono.Screen();
            Assert.IsType<MenuPage>(telefono.Shown);
            Assert.Equal(id, Globali.sedeScelta);
            Assert.Equal(composto, schermo.Contains("componi_panino_home.png"));
            // Branch 1 shows the compose-your-own image as an eighth tappable image, while branch
            // 2 shows only seven.
            Assert.Equal(composto ? 8 : 7, telefono.Tappables.Count(t => t.StartsWith("image")));
            Assert.Equal(new[] { "tab pulsante_home_bianco.png (shown)", "tab pulsante_ordine_bianco.png", "tab pulsante_qr_bianco.png" },
                telefono.Tappables.Where(t => t.StartsWith("tab")));
            Assert.Equal(Globali.appData + $"immaginiZENDAREN/{id}/", Globali.sitoImmagini);
        }

        [Fact]
        public void MenuMancante_RestaLaLista()
        {
            var telefono = Avvio.Telefono();
            // Changed after Telefono, because Telefono resets folderMenu to appData.
            Globali.folderMenu = Globali.appData + "mancante/";

            telefono.Tocca<SedeZendaren>("item", s => s.sede == "angri");

            Assert.IsType<ScegliSede>(telefono.Shown);
            Assert.Equal(-1, Globali.sedeScelta);
        }

        [Fact]
        public void MenuDiVersioneSuccessiva_DeviAggiornareLApp()
        {
            var telefono = Avvio.Telefono();
            Globali.folderMenu = Globali.appData.Replace("app_data/", "versione3/");

            telefono.Tocca<SedeZendaren>("item", s => s.sede == "San Vitaliano");

            Assert.IsType<ScegliSede>(telefono.Shown);
            Assert.Equal(-1, Globali.sedeScelta);
            Assert.Equal("Devi aggiornare l'app", Globali._splascreenVM!.Msg);
        }
    }
}
