/*
 * Builds the list of category tiles for the home menu and navigates through Shell when one is
 * picked. The constructor creates every tile, adds Composto only when
 * Globali.oggettoMenu.isCompostoAvailable is true, and sizes the header from the global display
 * dimensions. OnMenuItemSelected picks the route from the tile's Nome: Composto and Immortale go
 * to the GFSelector route with an IsComposto flag, while every other tile navigates to its Link.
 */
using TalleRex.Models;
using TalleRex.Views;
using System.Collections.Generic;

namespace TalleRex.ViewModels
{

    public class MenuViewModel: BaseViewModel
    {
        private int _altezzaHeader;
        private int _larghezzaHeader;

        /// <summary>
        /// Filled once in the constructor; as a plain List it raises no collection-change
        /// notifications, so later additions would not reach bound views.
        /// </summary>
        public List<MainMenuItem> listaMenu { get; set; }


        public MenuViewModel()
        {
            listaMenu = new List<MainMenuItem>();
            MainMenuItem composto = new MainMenuItem()
            {
                Nome = "Composto",
                Image = ImageSource.FromFile("componi_panino_home.png"),
                Link = "{nameof(GFSelector)}?{nameof(GFSelector.IsComposto)}={true}"
            };
            MainMenuItem immortali = new MainMenuItem()
            {
                Nome = "Immortale",
                Image = ImageSource.FromFile("panini_home.png"),
                Link = nameof(PaninoPage)
            };

            MainMenuItem frittura = new MainMenuItem()
            {
                Nome = "Frittura",
                Image = ImageSource.FromFile("fritture_home.png"),
                Link = nameof(FrittoPage)
            };
            MainMenuItem salad = new MainMenuItem()
            {
                Nome = "Salad",
                Image = ImageSource.FromFile("salad_home.png"),
                Link = nameof(SaladPage)
            };
            MainMenuItem bibite = new MainMenuItem()
            {
                Nome = "Bibite",
                Image = ImageSource.FromFile("bibite_home.png"),
                Link = nameof(BibitaPage)
            };
            MainMenuItem dolci = new MainMenuItem()
            {
                Nome = "Dolci",
                Image = ImageSource.FromFile("dolci_home.png"),
                Link = nameof(DolciPage)
            };

            MainMenuItem salse = new MainMenuItem()
            {
                Nome = "Salse",
                Image = ImageSource.FromFile("salsa_home.png"),
                Link = nameof(SalsaPage)
            };
            MainMenuItem kids = new MainMenuItem()
            {
                Nome = "Kids",
                Image = ImageSource.FromFile("kids_home.png"),
                Link = nameof(KidsPage)
            };
            // The tiles appear in listaMenu in the order added here, not the order created above;
            // Composto, when present, comes first.
            if (Globali.oggettoMenu.isCompostoAvailable == true)
            {
                listaMenu.Add(composto);
            }
            listaMenu.Add(immortali);

            listaMenu.Add(frittura);

            listaMenu.Add(salad);

            listaMenu.Add(kids);

            listaMenu.Add(bibite);

            listaMenu.Add(dolci);

            listaMenu.Add(salse);
            // The header takes 20% of the display height, truncated to a whole number: a height of
            // 1000 gives 200, and 1001 gives 200.2, truncated to 200.
            AltezzaHeader = (int)Math.Truncate(Globali.HEIGHT_DISPLAY * 0.20);
            LarghezzaHeader = Globali.WIDTH_DISPLAY;
        }

        public int AltezzaHeader
        {
            get { return _altezzaHeader; }
            set { SetProperty(ref _altezzaHeader, value); }

        }
        public int LarghezzaHeader
        {
            get { return _larghezzaHeader; }
            set { SetProperty(ref _larghezzaHeader, value); }

        }


        /// <summary>
        /// Matching is on exact Nome text, so renaming the Composto or Immortale tile in the
        /// constructor would make it fall through to its Link. Both named routes land on GFSelector
        /// and differ only in the IsComposto value.
        /// </summary>
        async public void OnMenuItemSelected(MainMenuItem m)
        {
            if (m.Nome== "Composto")
            {
                await Shell.Current.GoToAsync($"GFSelector?IsComposto=true");
            }
            else if(m.Nome== "Immortale")
                await Shell.Current.GoToAsync($"GFSelector?IsComposto=false");
            else
                await Shell.Current.GoToAsync(m.Link);
        }
    


    }
}
