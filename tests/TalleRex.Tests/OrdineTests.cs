/*
 * Checks the order model without screens, after loading branch 1's menu. It covers when an added
 * item joins an existing row, how a composed sandwich splits off its sauces, and the exact text
 * OrdineToQrString makes of an order. Aggiungi sets quantities on a fresh GenericItemViewModel and
 * adds them, and Composto applies selections to a fresh CompostoViewModel.
 */
using TalleRex.Models;
using TalleRex.ViewModels;

namespace TalleRex.Tests
{
    public class OrdineTests
    {
        static void Aggiungi(string categoria, params (int id, int quantita)[] righe)
        {
            var vm = new GenericItemViewModel(categoria);
            // All category lists are joined so that an id is found whichever list holds it; Single
            // throws if the id is missing or repeated.
            var items = vm.immortaleItems.Concat(vm.bibitaItems).Concat(vm.dolceItems).Concat(vm.salsaItems)
                .Concat(vm.frittoItems).Concat(vm.insalataItems).Concat(vm.kidsItems);
            foreach (var (id, quantita) in righe)
            {
                items.Single(x => x.Id == id).Quantita = quantita;
            }
            vm.AggiungiOrdine(categoria);
        }

        static CompostoViewModel Composto(params (Action<CompostoViewModel, int> setta, int id)[] scelte)
        {
            var vm = new CompostoViewModel { IsGF = false };
            foreach (var (setta, id) in scelte)
            {
                setta(vm, id);
            }
            return vm;
        }

        [Fact]
        public async Task StessaCategoriaIdEGlutenFree_AlzanoLaQuantita()
        {
            await Avvio.Menu(1);
            Aggiungi("BIBITA", (51, 2));
            Aggiungi("BIBITA", (51, 1), (52, 1));
            var immortali = new GenericItemViewModel("IMMORTALE");
            immortali.immortaleItems.Single(x => x.Id == 1).Quantita = 1;
            immortali.AggiungiOrdine("IMMORTALE");
            var gf = new GenericItemViewModel("IMMORTALE") { IsGF = true };
            gf.immortaleItems.Single(x => x.Id == 1).Quantita = 1;
            gf.AggiungiOrdine("IMMORTALE");

            var ordine = Globali.ordineViewModel.ordine;
            // Item 51 reaches 3 (2 then 1) in one row, and 52 starts its own row. Item 1 plain and
            // item 1 gluten-free stay two rows, since they differ in isGf.
            Assert.Equal(new[] { (51, 3), (52, 1), (1, 1), (1, 1) }, ordine.Select(x => (x.Id, x.Quantita)));
            Assert.Equal(new[] { false, true }, ordine.Where(x => x.Id == 1).Select(x => x.isGf));
            Assert.Equal("G.FREE Classic Burger", ordine.Last().Nome);
            // 2.50 × 3 + 4.00 + 8.50 + 10.00 = 30.00, and the QR page's total follows the order's
            // total.
            Assert.Equal(2.5 * 3 + 4 + 8.5 + 10, Globali.ordineViewModel.Totale, 6);
            Assert.Equal(Globali.ordineViewModel.Totale, Globali.qrCodeViewModel.Totale);
        }

        [Fact]
        public async Task Composto_SempreUnaRigaNuova_LeSalseRigheASe()
        {
            await Avvio.Menu(1);
            // Adds two identical composed sandwiches, each with sauces 71 and 72.
            for (int i = 0; i < 2; i++)
            {
                Globali.AddElemToOrdine(new ElementoOrdine(Composto((Salsa, 71), (Salsa, 72))));
            }

            var ordine = Globali.ordineViewModel.ordine;
            // A composed sandwich never merges with an equal one: each adds its own row, followed
            // right after by its sauces as separate rows.
            Assert.Equal(new[] { tipoItem.COMPOSTO, tipoItem.SALSA, tipoItem.SALSA, tipoItem.COMPOSTO, tipoItem.SALSA, tipoItem.SALSA },
                ordine.Select(x => x.Tipo));
            Assert.Equal(new[] { 71, 72 }, ordine.Skip(1).Take(2).Select(x => x.Id));
            Assert.All(ordine.Where(x => x.Tipo == tipoItem.COMPOSTO), c => Assert.DoesNotContain(c.Componenti, x => x.Categoria == "SALSA"));
            // Each round is 6.00 for the sandwich plus two sauces at 0.50, so 14.00 in all.
            Assert.Equal(2 * (6 + 0.5 + 0.5), Globali.ordineViewModel.Totale, 6);
        }

        static void Salsa(CompostoViewModel vm, int id) => vm.SettaSalseOn(id);

        [Fact]
        public async Task OrdineToQrString_UnaRigaPerTipo()
        {
            await Avvio.Menu(1);
            // An empty order gives "NO".
            Assert.Equal("NO", Globali.OrdineToQrString());

            Globali.AddElemToOrdine(new ElementoOrdine(Composto(
                ((vm, id) => vm.SettaFormaggiOn(id), 11), ((vm, id) => vm.SettaContorniOn(id), 31),
                ((vm, id) => vm.SettaAggiunteOn(id), 21), (Salsa, 71))));
            var immortali = new GenericItemViewModel("IMMORTALE") { IsGF = true };
            immortali.immortaleItems.Single(x => x.Id == 1).Quantita = 2;
            immortali.AggiungiOrdine("IMMORTALE");
            Aggiungi("BIBITA", (51, 2));
            Aggiungi("FRITTO", (41, 1));
            Aggiungi("SALAD", (4, 1));
            Aggiungi("KIDS", (6, 1));
            Aggiungi("DOLCE", (61, 1));

            // One segment per row, in the order added. The composed sandwich carries side 31,
            // extra 21 and cheese 11, while its sauce 71 appears as a segment of its own.
            Assert.Equal("ST1__XC_0_1_1_C_31_A_21_F_11_CXXP_1_2_O_81_PXXB_51_2_BXXF_41_1_FXXS_71_1_SXXI_4_1_IXXK_6_1_KXXD_61_1_DX__END",
                Globali.OrdineToQrString());
        }
    }
}
