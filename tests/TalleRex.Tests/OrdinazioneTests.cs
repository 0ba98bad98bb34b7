/*
 * Walks branch 1's menu through the screens: each home category opens its page, and the sandwich
 * pages honour the gluten-free choice. Plus and minus set quantities that "Aggiungi" puts into the
 * order, and the order tab and QR page edit, total and clear that order. The Ordina helper builds
 * one three-row order worth 9.50 for the last two tests. The QR check compares the PNG written for
 * the screen with one QRCoder builds from the expected text.
 */
using QRCoder;
using TalleRex.Models;
using TalleRex.ViewModels;
using TalleRex.Views;

namespace TalleRex.Tests
{
    public class OrdinazioneTests
    {
        [Fact]
        public void MenuHome_OgniCategoriaApreLaSuaPagina()
        {
            var telefono = Avvio.Sede("San Vitaliano");
            var pagine = new (string immagine, Type pagina)[]
            {
                ("panini_home", typeof(GFSelector)), ("fritture_home", typeof(FrittoPage)), ("salad_home", typeof(SaladPage)),
                ("kids_home", typeof(KidsPage)), ("bibite_home", typeof(BibitaPage)), ("dolci_home", typeof(DolciPage)),
                ("salsa_home", typeof(SalsaPage)), ("componi_panino_home", typeof(GFSelector)),
            };
            // Each home image is tapped and then left with pulsante_sinistra, so every pair starts
            // again from MenuPage.
            foreach (var (immagine, pagina) in pagine)
            {
                telefono.Tocca(immagine);
                Assert.IsType(pagina, telefono.Shown);
                // Captured before going back, because both sandwich entries open GFSelector and
                // only its title tells them apart.
                var titolo = telefono.Screen();
                telefono.Tocca("pulsante_sinistra");
                Assert.IsType<MenuPage>(telefono.Shown);
                if (pagina == typeof(GFSelector))
                {
                    Assert.Contains(immagine == "panini_home" ? "IMMORTALI" : "COMPONI IL TUO PANINO", titolo);
                }
            }
        }

        [Fact]
        public void Immortali_GlutenFree_SoloIGFConIlSovrapprezzo_AggiungiTornaAlMenu()
        {
            var telefono = Avvio.Sede("San Vitaliano");
            telefono.Tocca("panini_home");
            telefono.Tocca("gluten_free_home");

            Assert.IsType<PaninoPage>(telefono.Shown);
            var schermo = telefono.Screen();
            // Bacon King is hidden on gluten-free bread. Classic Burger shows at 10.00 here,
            // against 8.50 on classic bread in the next test.
            Assert.DoesNotContain("Bacon King", schermo);
            Assert.Contains("Classic Burger", schermo);
            Assert.Contains("€ 10.00", schermo);
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == "Classic Burger");
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == "Smoky Chicken");
            // One of each: Classic Burger's 10.00 plus 10.50 for the gluten-free Smoky Chicken
            // gives 20.50.
            Assert.Equal("button \"Aggiungi Per € 20.50\"", telefono.Bottone("Aggiungi"));
            telefono.Tocca("Aggiungi");

            Assert.IsType<MenuPage>(telefono.Shown);
            var ordine = Globali.ordineViewModel.ordine;
            Assert.Equal(new[] { "G.FREE Classic Burger", "G.FREE Smoky Chicken" }, ordine.Select(x => x.Nome));
            // Each gluten-free row carries the single component 81, the same option a composed
            // gluten-free sandwich starts with.
            Assert.All(ordine, x => Assert.Equal(81, x.Componenti.Single().Id));
            Assert.Equal(20.5, Globali.ordineViewModel.Totale, 6);
        }

        [Fact]
        public void PaneClassico_TuttiGliImmortaliAlPrezzoDelMenu()
        {
            var telefono = Avvio.Sede("San Vitaliano");
            telefono.Tocca("panini_home");
            telefono.Tocca("panino_classico_home");

            var schermo = telefono.Screen();
            Assert.Contains("Bacon King", schermo);
            Assert.Contains("€ 8.50", schermo);
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == "Classic Burger");
            telefono.Tocca("Aggiungi");
            Assert.Equal(("Classic Burger", false), (Globali.ordineViewModel.ordine.Single().Nome, Globali.ordineViewModel.ordine.Single().isGf));
        }

        [Theory]
        [InlineData("fritture_home", "Patatine", 3.0)]
        [InlineData("salad_home", "Green Salad", 6.5)]
        [InlineData("kids_home", "Nuggets Kids", 5.0)]
        [InlineData("bibite_home", "Coca Cola", 2.5)]
        [InlineData("dolci_home", "Panna cotta", 3.5)]
        [InlineData("salsa_home", "Maionese", 0.5)]
        public void Categoria_PiuMenoTotale_AggiungiAlzaLaQuantitaDellaRiga(string categoria, string nome, double prezzo)
        {
            var telefono = Avvio.Sede("San Vitaliano");
            telefono.Tocca(categoria);
            // Minus at zero does not go below zero, since the two pluses after it show 2X. The
            // last minus leaves one unit, so the button shows one unit's price.
            telefono.Tocca<GenericItem>("pulsante_menu_meno", x => x.Nome == nome);
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == nome);
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == nome);
            Assert.Contains("2X", telefono.Screen());
            telefono.Tocca<GenericItem>("pulsante_menu_meno", x => x.Nome == nome);
            Assert.Equal($"button \"Aggiungi Per € {prezzo:0.00}\"", telefono.Bottone("Aggiungi"));
            telefono.Tocca("Aggiungi");
            Assert.IsType<MenuPage>(telefono.Shown);

            // A second visit to the same page adds one more of the same item.
            telefono.Tocca(categoria);
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == nome);
            telefono.Tocca("Aggiungi");

            // The same category and item merge into one row with quantity 2 rather than forming a
            // second row.
            var riga = Assert.Single(Globali.ordineViewModel.ordine);
            Assert.Equal((nome, 2), (riga.Nome, riga.Quantita));
            Assert.Equal(2 * prezzo, Globali.ordineViewModel.Totale, 6);
        }

        static Phone.Phone Ordina()
        {
            var telefono = Avvio.Sede("San Vitaliano");
            // Coca Cola 2.50 and Birra artigianale 4.00 from the drinks, plus Patatine 3.00 from
            // the fries, total 9.50.
            telefono.Tocca("bibite_home");
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == "Coca Cola");
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == "Birra artigianale");
            telefono.Tocca("Aggiungi");
            telefono.Tocca("fritture_home");
            telefono.Tocca<GenericItem>("pulsante_menu_piu", x => x.Nome == "Patatine");
            telefono.Tocca("Aggiungi");
            telefono.Tocca("tab pulsante_ordine");
            return telefono;
        }

        [Fact]
        public void Ordine_PiuEMeno_AZeroLaRigaVa_AzzeraTornaAlMenu()
        {
            var telefono = Ordina();

            Assert.IsType<OrdinePage>(telefono.Shown);
            Assert.Equal("button \"Totale € 9.50\"", telefono.Bottone("Totale"));
            // Plus on Patatine adds 3.00, and minus on the beer's only unit removes its row: 9.50
            // + 3.00 - 4.00 = 8.50.
            telefono.Tocca<ElementoOrdine>("pulsante_menu_piu", x => x.Nome == "Patatine");
            telefono.Tocca<ElementoOrdine>("pulsante_menu_meno", x => x.Nome == "Birra artigianale");
            var schermo = telefono.Screen();
            Assert.DoesNotContain("Birra artigianale", schermo);
            Assert.Contains("2X", schermo);
            Assert.Equal("button \"Totale € 8.50\"", telefono.Bottone("Totale"));

            telefono.Tocca("AZZERA");

            Assert.Empty(Globali.ordineViewModel.ordine);
            Assert.IsType<MenuPage>(telefono.Shown);
        }

        [Fact]
        public void QrCode_LOrdineNelQrEIlTotale_CancellaTuttoTornaAlMenu()
        {
            var telefono = Ordina();
            telefono.Tocca("Totale");

            Assert.IsType<QrCodePage>(telefono.Shown);
            var schermo = telefono.Screen();
            Assert.Contains("€ 9.50", schermo);
            // The expected QR text for Ordina's three rows, which carries each item's id and
            // quantity in the order they were added.
            const string qr = "ST1__XB_51_1_BXXB_52_1_BXXF_41_1_FX__END";
            Assert.Equal(qr, Globali.qrCodeViewModel.QrString);
            // The QR is a stream image, so the screen lists it as the path of the PNG file written
            // from it; this picks out that one line.
            var png = schermo.Split('\n').Select(l => l.Trim()).Single(l => l.StartsWith("image /") && l.EndsWith(".png")).Substring("image ".Length);
            // The same text, error correction level L and 20 pixels per module must give
            // byte-identical PNG data.
            var atteso = new PngByteQRCode(new QRCodeGenerator().CreateQrCode(qr, QRCodeGenerator.ECCLevel.L)).GetGraphic(20);
            Assert.Equal(atteso, File.ReadAllBytes(png));

            telefono.Tocca("CANCELLA TUTTO!");

            Assert.Empty(Globali.ordineViewModel.ordine);
            // Clearing also zeroes the QR page's total, not only the order.
            Assert.Equal(0, Globali.qrCodeViewModel.Totale);
            Assert.IsType<MenuPage>(telefono.Shown);
        }
    }
}
