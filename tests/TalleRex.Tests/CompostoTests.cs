/*
 * Checks the compose-your-own sandwich twice: through the screens of branch 1, and directly on
 * CompostoViewModel. The tests cover which choices each ingredient group accepts, how each choice
 * moves the price, and which order rows the finished sandwich adds.
 */
using TalleRex.Models;
using TalleRex.ViewModels;
using TalleRex.Views;

namespace TalleRex.Tests
{
    public class CompostoTests
    {
        static Phone.Phone Componi(string pane)
        {
            var telefono = Avvio.Sede("San Vitaliano");
            telefono.Tocca("componi_panino_home");
            telefono.Tocca(pane);
            Assert.IsType<CompostoPage>(telefono.Shown);
            return telefono;
        }

        /// <summary>
        /// Taps the pulsante_menu image in the row bound to the CompostoSubItem with that name.
        /// </summary>
        static void Tocca(Phone.Phone telefono, string nome) => telefono.Tocca<CompostoSubItem>("image pulsante_menu", x => x.nome == nome);

        [Fact]
        public void CarneDueFormaggiEUnaSalsa_UnPaninoESalsaARigaASe()
        {
            var telefono = Componi("panino_classico_home");
            // The price is 6.00 before any tap. Choosing Pollo gives 5.50. The two cheeses add
            // 1.20, since one of them is free. Ketchup adds 0.50, for 7.20.
            Assert.Equal("button \"AGGIUNGI PER € 6.00\"", telefono.Bottone("AGGIUNGI"));
            Tocca(telefono, "Pollo");
            Assert.Equal("button \"AGGIUNGI PER € 5.50\"", telefono.Bottone("AGGIUNGI"));
            Tocca(telefono, "Cheddar");
            Tocca(telefono, "Provola");
            Assert.Equal("button \"AGGIUNGI PER € 6.70\"", telefono.Bottone("AGGIUNGI"));
            Tocca(telefono, "Ketchup");
            Assert.Equal("button \"AGGIUNGI PER € 7.20\"", telefono.Bottone("AGGIUNGI"));

            telefono.Tocca("AGGIUNGI");

            Assert.IsType<MenuPage>(telefono.Shown);
            var ordine = Globali.ordineViewModel.ordine;
            // The sauce leaves the sandwich as a row of its own, so the sandwich row costs 6.70
            // and the total is 7.20.
            Assert.Equal(new[] { ("Panino Composto", 6.7), ("Ketchup", 0.5) }, ordine.Select(x => (x.Nome, x.Prezzo)));
            Assert.Equal("Pollo Cheddar Provola ", ordine[0].Descrizione);
            Assert.Equal(7.2, Globali.ordineViewModel.Totale, 6);
        }

        [Fact]
        public void PaneSenzaGlutine_LaPrimaCarneVisibile_ColSovrapprezzo()
        {
            var telefono = Componi("gluten_free_home");

            var schermo = telefono.Screen();
            // Manzo is not offered on gluten-free bread. Pollo comes selected without a tap, so
            // 7.00 is 1.50 over Pollo's 5.50 on classic bread.
            Assert.DoesNotContain("Manzo", schermo);
            Assert.Equal("button \"AGGIUNGI PER € 7.00\"", telefono.Bottone("AGGIUNGI"));
            telefono.Tocca("AGGIUNGI");

            var panino = Assert.Single(Globali.ordineViewModel.ordine);
            Assert.Equal((7.0, true, "G.FREE Pollo "), (panino.Prezzo, panino.isGf, panino.Descrizione));
            // The gluten-free option 81 comes first among the components, ahead of the meat.
            Assert.Equal(new[] { (tipoItem.OPZIONE, 81), (tipoItem.CARNE, 2) }, panino.Componenti.Select(x => (x.Tipo, x.Id)));
        }

        [Fact]
        public async Task Regole_UnaCarne_DueFormaggiIlPrimoGratis_TreContorniIlTerzoAPagamento_TreAggiunte()
        {
            await Avvio.Menu(1);
            var vm = new CompostoViewModel { IsGF = false };

            vm.SettaCarneOn(3);
            vm.SettaCarneOn(2);
            // A second meat replaces the first instead of joining it.
            Assert.Equal(new[] { 2 }, vm._listaCarne.Where(x => x.isSelected).Select(x => x.Id));
            Assert.Equal(5.5, vm.Prezzo, 6);

            vm.SettaFormaggiOn(12);
            Assert.Equal(5.5, vm.Prezzo, 6);
            vm.SettaFormaggiOn(11);
            vm.SettaFormaggiOn(13);
            // Cheese 13 is refused as a third cheese. With 12 taken first at no charge, adding 11
            // raises the price by 1.20.
            Assert.Equal(new[] { 11, 12 }, vm._listaFormaggi.Where(x => x.isSelected).Select(x => x.Id));
            Assert.Equal(5.5 + 1.2, vm.Prezzo, 6);

            vm.SettaContorniOn(31);
            vm.SettaContorniOn(32);
            Assert.Equal(6.7, vm.Prezzo, 6);
            vm.SettaContorniOn(33);
            // The first two sides are free and the third adds 0.90. A fourth, 34, is refused, and
            // choosing 33 again drops it, bringing the price back to 6.70.
            Assert.Equal(6.7 + 0.9, vm.Prezzo, 6);
            vm.SettaContorniOn(34);
            Assert.False(vm._listaContorni.Single(x => x.Id == 34).isSelected);
            vm.SettaContorniOn(33);
            Assert.Equal(6.7, vm.Prezzo, 6);

            foreach (var id in new[] { 21, 22, 23, 24 })
            {
                vm.SettaAggiunteOn(id);
            }
            // Only three extras are taken and 24 is refused; the three together add 3.30.
            Assert.Equal(new[] { 21, 22, 23 }, vm._listaAggiunte.Where(x => x.isSelected).Select(x => x.Id));
            Assert.Equal(6.7 + 1.5 + 1 + 0.8, vm.Prezzo, 6);
        }
    }
}
