/*
 * Backs a page for composing an order item from the shared global menu. It offers one meat chosen
 * radio-style, plus cheeses, sides, extras and sauces chosen as toggles, each held in an
 * observable collection built from the menu with blank-named entries dropped. The Setta...On
 * methods change selection, icons and, for cheeses and sides, the per-item prices shown. Unless a
 * selection limit makes them return early, they then call CalcolaPrezzo, which rebuilds Prezzo
 * from the selected items. Setting IsGF, including through the Shell query parameter, runs
 * LoadElementiGF, and AggiungiOrdine hands the finished view model to the global order and has it
 * recompute its total.
 */
using System.Collections.ObjectModel;
using TalleRex.Models;
using SharedObjects;

namespace TalleRex.ViewModels;





/// <summary>
/// Shell navigation assigns the query parameter named IsGF to the IsGF property, so arriving with
/// that parameter runs LoadElementiGF through the setter.
/// </summary>
[QueryProperty(nameof(IsGF), nameof(IsGF))]
public class CompostoViewModel : BaseViewModel
{
    #region Privates and publics

    /// <summary>
    /// Meat choices. The constructor selects the first one, and SettaCarneOn keeps a single
    /// selected entry with the checked radio icon.
    /// </summary>
    public ObservableCollection<CompostoSubItem> _listaCarne { get; set; }
    /// <summary>
    /// Cheeses, at most two selected. The first selected one in list order costs nothing, and the
    /// prices shown are what picking one more would cost.
    /// </summary>
    public ObservableCollection<CompostoSubItem> _listaFormaggi { get; set; }
    /// <summary>
    /// Extras, at most three selected, always charged at their own price.
    /// </summary>
    public ObservableCollection<CompostoSubItem> _listaAggiunte { get; set; }
    /// <summary>
    /// Sides, at most three selected. The first two selected in list order cost nothing.
    /// </summary>
    public ObservableCollection<CompostoSubItem> _listaContorni { get; set; }
    /// <summary>
    /// Sauces, with no selection limit.
    /// </summary>
    public ObservableCollection<CompostoSubItem> _listaSalse { get; set; }

    /// <summary>
    /// Menu options, created without icons. When IsGF is set, AggiungiOrdine appends the G.FREE
    /// entry here.
    /// </summary>
    public ObservableCollection<CompostoSubItem> _listaOpzione { get; set; }



    int _idCarne=-1;
    /// <summary>
    /// Price of the menu option named G.FREE, added to each gluten-free meat when IsGF is set.
    /// </summary>
    double _prezzoGf;

    bool _isgf;

    double _prezzo;

    /// <summary>
    /// Radio icons, used only for the meat list, where one entry is chosen.
    /// </summary>
    ImageSource _uncheckedRadioButton = ImageSource.FromFile("pulsante_menu_vuoto.png");
    ImageSource _checkedRadioButton = ImageSource.FromFile("pulsante_menu_pieno.png");

    /// <summary>
    /// Check-box icons, used for the multi-select lists.
    /// </summary>
    ImageSource _uncheckedBox = ImageSource.FromFile("pulsante_menu_approvazione_vuoto.png");
    ImageSource _checkedBox = ImageSource.FromFile("pulsante_menu_approvazione_pieno.png");
    #endregion





    /// <summary>
    /// Reads Globali.oggettoMenu, so the menu must be loaded first. The First call on G.FREE throws
    /// InvalidOperationException if no option has that name.
    /// </summary>
    public CompostoViewModel()
    {




        //Settaggio elementi carne
        List<MenuElem> listaCarneUtil = Globali.oggettoMenu.listaCarne
        .Where(x => x.nome != "").ToList();

        _listaCarne = new ObservableCollection<CompostoSubItem>();

        //inserimento info carne
        foreach (MenuElem elem in listaCarneUtil)
        {
            CompostoSubItem subitem = new CompostoSubItem(elem);

            subitem.ImageUrl = _uncheckedRadioButton;

            _listaCarne.Add(subitem);
        }

        //impostazione di valore predefinito
        if (_listaCarne.Any())
        {
            // A default meat means CalcolaPrezzo returns that meat's price right away instead of
            // 0.
            _listaCarne.First().isSelected = true;
            _listaCarne.First().ImageUrl = _checkedRadioButton;
        }

        //Settaggio elementi formaggi
        List<MenuElem> listaFormaggiUtil = Globali.oggettoMenu.listaFormaggio
        .Where(x => x.nome != "").ToList();

        _listaFormaggi = new ObservableCollection<CompostoSubItem>();

        //inserimento info formaggi
        foreach (MenuElem elem in listaFormaggiUtil)
        {
            CompostoSubItem subitem = new CompostoSubItem(elem);

            subitem.ImageUrl = _uncheckedBox;

            _listaFormaggi.Add(subitem);
        }




        //Settaggio elementi contorni
        List<MenuElem> listaContorniUtil = Globali.oggettoMenu.listaContorno
        .Where(x => x.nome != "").ToList();

        _listaContorni = new ObservableCollection<CompostoSubItem>();

        //inserimento info contorni
        foreach (MenuElem elem in listaContorniUtil)
        {
            CompostoSubItem subitem = new CompostoSubItem(elem);

            subitem.ImageUrl = _uncheckedBox;

            _listaContorni.Add(subitem);
        }


        //Settaggio elementi aggiunte
        List<MenuElem> listaAggiunteUtil = Globali.oggettoMenu.listaAggiunta
        .Where(x => x.nome != "").ToList();

        _listaAggiunte = new ObservableCollection<CompostoSubItem>();

        //inserimento info aggiunte
        foreach (MenuElem elem in listaAggiunteUtil)
        {
            CompostoSubItem subitem = new CompostoSubItem(elem);

            subitem.ImageUrl = _uncheckedBox;

            _listaAggiunte.Add(subitem);
        }


        //Settaggio elementi salse
        List<MenuElem> listaSalseUtil = Globali.oggettoMenu.listaSalsa
        .Where(x => x.nome != "").ToList();

        _listaSalse = new ObservableCollection<CompostoSubItem>();

        //inserimento info salse
        foreach (MenuElem elem in listaSalseUtil)
        {
            CompostoSubItem subitem = new CompostoSubItem(elem);

            subitem.ImageUrl = _uncheckedBox;

            _listaSalse.Add(subitem);
        }




        //Settaggio elementi Opzioni
        List<MenuElem> listaOpzioniUtil = Globali.oggettoMenu.listaOpzione
        .Where(x => x.nome != "").ToList();

        _listaOpzione = new ObservableCollection<CompostoSubItem>();

        //inserimento info opzioni
        foreach (MenuElem elem in listaOpzioniUtil)
        {
            CompostoSubItem subitem = new CompostoSubItem(elem);

            // Options are never shown as toggles here, so no icon is assigned.
            _listaOpzione.Add(subitem);
        }

        //Preso prezzo zendaren free
        this.PrezzoGf = Globali.oggettoMenu.listaOpzione.First(x => x.nome == "G.FREE").prezzo;


        // For example, a first meat priced 8.0 with nothing else selected gives Prezzo 8.0.
        CalcolaPrezzo();
    }

    /// <summary>
    /// With true, hides entries not flagged isGF and adds PrezzoGf to visible meats. With false,
    /// shows everything again.
    /// </summary>
    public void LoadElementiGF(bool isgf)
    {

        if (isgf)
        {
            //se ordina un ZENDAREN FREE

            //Settaggio elementi carne
            foreach (CompostoSubItem elem in _listaCarne)
            {
                if (elem._menuElem.isGF)
                {
                    elem.isVisible = true;
                    // A gluten-free meat at 8.0 with PrezzoGf 1.5 shows 9.5.
                    elem.prezzo = elem.prezzo + this.PrezzoGf;
                }
                else
                {
                    elem.isVisible = false;
                }
            }


            //selezione di un elemento visibile
            if (_listaCarne.Where(x => x.isVisible).Any())
            {
                // SettaCarneOn also moves the checked icon and calls CalcolaPrezzo. If no meat is
                // gluten-free, the selection stays as it was.
                SettaCarneOn(_listaCarne.Where(x => x.isVisible).First().Id);
            }


            //Settaggio elementi formaggi
            foreach (CompostoSubItem elem in _listaFormaggi)
            {
                // Zero matches the state where nothing is selected yet, in which the next cheese
                // is free.
                elem.prezzo = 0;
                if (elem._menuElem.isGF)
                {
                    elem.isVisible = true;
                }
                else
                {
                    elem.isVisible = false;
                }
            }




            //Settaggio elementi contorni
            foreach (CompostoSubItem elem in _listaContorni)
            {
                elem.prezzo = 0;
                if (elem._menuElem.isGF)
                {
                    elem.isVisible = true;
                }
                else
                {
                    elem.isVisible = false;
                }
            }


            //Settaggio elementi aggiunte
            foreach (CompostoSubItem elem in _listaAggiunte)
            {
                if (elem._menuElem.isGF)
                {
                    elem.isVisible = true;
                }
                else
                {
                    elem.isVisible = false;
                }
            }


            //Settaggio elementi salse
            foreach (CompostoSubItem elem in _listaSalse)
            {
                if (elem._menuElem.isGF)
                {
                    elem.isVisible = true;
                }
                else
                {
                    elem.isVisible = false;
                }
            }
        }
        else
        {
            //visualizzazione di tutti gli elementi

            _listaCarne.All(x => { x.isVisible = true; return true; });

            // All is used as a for-each: it stops at the first false, so returning true makes the
            // lambda run on every element.
            _listaFormaggi.All(x => { x.prezzo = 0; return true; });
            _listaContorni.All(x => { x.prezzo = 0; return true; });

            _listaFormaggi.All(x => { x.isVisible = true; return true; });
            _listaContorni.All(x => { x.isVisible = true; return true; });

            _listaAggiunte.All(x => { x.isVisible = true; return true; });

            _listaSalse.All(x => { x.isVisible = true; return true; });

            // Only the flag is set: icons and the other meats' flags are left unchanged. First
            // throws if the meat list is empty.
            _listaCarne.First().isSelected = true;

        }
    }

    #region Publicsettings

    public bool IsGF
    {
        get
        {
            return _isgf;
        }

        set
        {
            SetProperty(ref _isgf, value);

            // Runs every time the setter is called, after SetProperty has stored the value.
            LoadElementiGF(value);

        }
    }


    public double Prezzo
    {
        get => _prezzo;
        set
        {
            _prezzo = value;
            // Notifies on every assignment, so each step of CalcolaPrezzo's running sum raises a
            // change.
            OnPropertyChanged(nameof(Prezzo));
        }
    }
    public double PrezzoGf
    {
        get => _prezzoGf;
        set
        {
            _prezzoGf = value;
            OnPropertyChanged(nameof(PrezzoGf));
        }
    }



    #endregion




    #region Privates
    private async void OnCancel()
    {
        // This will pop the current page off the navigation stack
        await Shell.Current.GoToAsync("..");
    }
    #endregion










    #region Metodi dinamici

    /// <summary>
    /// Starts from the selected meat and adds the current prezzo of every selected cheese, side,
    /// extra and sauce. If no meat is selected, Prezzo stays 0 whatever else is chosen.
    /// </summary>
    public void CalcolaPrezzo()
    {
        this.Prezzo = 0;

        if (_listaCarne.Any(x => x.isSelected))
        {
            // Only the first selected meat in list order is counted.
            this.Prezzo = _listaCarne.Where(x => x.isSelected).First().prezzo;

            //aggiunge il prezzo di ogni formaggio selezionato
            foreach(CompostoSubItem elem in _listaFormaggi.Where(x=>x.isSelected))
            {
                // Cheese 0.0 (the free one) plus cheese 1.5 with a meat at 8.0 gives 9.5.
                this.Prezzo += elem.prezzo;
            }

            //aggiunge il prezzo di ogni contorno selezionato
            foreach (CompostoSubItem elem in _listaContorni.Where(x => x.isSelected))
            {
                this.Prezzo += elem.prezzo;
            }

            //aggiunge il prezzo di ogni aggiunta selezionata
            foreach (CompostoSubItem elem in _listaAggiunte.Where(x => x.isSelected))
            {
                this.Prezzo += elem.prezzo;
            }

            //aggiunge il prezzo di ogni salsa selezionata
            foreach (CompostoSubItem elem in _listaSalse.Where(x => x.isSelected))
            {
                this.Prezzo += elem.prezzo;
            }
        }

    }

    #region Settaggio on del menuelem
    /// <summary>
    /// Radio behaviour: every other meat is cleared. An id that matches nothing leaves no meat
    /// selected, so Prezzo becomes 0.
    /// </summary>
    public void SettaCarneOn(int id)
    {
        //Cambiamento valori per tutti gli elementi della carne.

        foreach (CompostoSubItem elem in _listaCarne)
        {
            if (elem.Id == id)
            {
                elem.ImageUrl = _checkedRadioButton;
                elem.isSelected = true;
            }
            else
            {
                elem.ImageUrl = (_uncheckedRadioButton);
                elem.isSelected = false;
            }
        }

        CalcolaPrezzo();

    }
    /// <summary>
    /// First throws if no cheese has this id. Toggles the cheese while keeping at most two
    /// selected, then reprices the list.
    /// </summary>
    public void SettaFormaggiOn(int id)
    {
        //Cambiamento valori per tutti gli elementi dei formaggi.
        if (_listaFormaggi.First(x => x.Id == id).isSelected)
        {
            _listaFormaggi.First(x => x.Id == id).isSelected = false;
            _listaFormaggi.First(x => x.Id == id).ImageUrl = (_uncheckedBox);

            // With no cheese left, the next pick would be free, so every cheese shows 0.
            if (_listaFormaggi.Where(x => x.isSelected).Count() == 0)
            {
                _listaFormaggi.All(x => { x.prezzo = 0; return true; });
            }
            
            //one to pay
            if(_listaFormaggi.Where(x => x.isSelected).Count() == 1)
            {
                // With one cheese left, every other cheese shows its menu price and the remaining
                // one stays free.
                _listaFormaggi.All(x => { x.prezzo = x._menuElem.prezzo; return true; });
                _listaFormaggi.First(x => x.isSelected).prezzo = 0;
            }
           
        }
        else
        {
            if (_listaFormaggi.Where(x => x.isSelected).Count() == 2)
            {
                // A third cheese is ignored, and Prezzo is not recalculated.
                return;
            }
            else if (_listaFormaggi.Where(x => x.isSelected).Count() < 2)
            {

                _listaFormaggi.First(x => x.Id == id).isSelected = true;
                _listaFormaggi.First(x => x.Id == id).ImageUrl = (_checkedBox);

                _listaFormaggi.All(x => { x.prezzo = x._menuElem.prezzo; return true; });
                // The free cheese is the first selected in list order, not the first tapped. With
                // A at 1.0 listed before B at 1.5, selecting B then A makes A 0 and B 1.5.
                _listaFormaggi.First(x => x.isSelected).prezzo = 0;
            }                  
   
        }

        CalcolaPrezzo();

    }
    /// <summary>
    /// First throws if no side has this id. Toggles the side while keeping at most three selected,
    /// with the first two selected in list order free.
    /// </summary>
    public void SettaContorniOn(int id)
    {
        //Cambiamento valori per tutti gli elementi dei contorni.

        if (_listaContorni.First(x => x.Id == id).isSelected)
        {
            _listaContorni.First(x => x.Id == id).isSelected = false;
            _listaContorni.First(x => x.Id == id).ImageUrl = (_uncheckedBox);

            // Back to two selected: both stay free and the unselected sides show their menu price,
            // since a third would be charged.
            if (_listaContorni.Where(x => x.isSelected).Count() == 2)
            {

                _listaContorni.All(x => { x.prezzo = x._menuElem.prezzo; return true; });
                _listaContorni.Where(x => x.isSelected).All(x => { x.prezzo = 0; return true; });
            }
            else
            {
                // With one or none left, the next pick is still free, so all sides show 0.
                _listaContorni.All(x => { x.prezzo = 0; return true; });
            }
        }
        else
        {
            // A fourth side is ignored without recalculating.
            if (_listaContorni.Where(x => x.isSelected).Count() == 3)
            {
                return;
            }
            if (_listaContorni.Where(x => x.isSelected).Count() < 3)
            {

                _listaContorni.First(x => x.Id == id).isSelected = true;
                _listaContorni.First(x => x.Id == id).ImageUrl = (_checkedBox);

                // Only one of these three checks can match, because the count is read after the
                // new side is selected.
                if (_listaContorni.Where(x => x.isSelected).Count() == 1)
                {
                    _listaContorni.All(x => { x.prezzo = 0; return true; });

                }
                if (_listaContorni.Where(x => x.isSelected).Count() == 2)
                {

                    _listaContorni.All(x => { x.prezzo = x._menuElem.prezzo; return true; });
                    _listaContorni.Where(x => x.isSelected).All(x => { x.prezzo = 0; return true; });
                }
                if (_listaContorni.Where(x => x.isSelected).Count() == 3)
                {
                    _listaContorni.All(x => { x.prezzo = x._menuElem.prezzo; return true; });
                    // With sides priced 1.0, 2.0 and 3.0 all selected, the first two become 0 and
                    // only 3.0 is charged.
                    _listaContorni.Where(x => x.isSelected).ElementAt(0).prezzo = 0;
                    _listaContorni.Where(x => x.isSelected).ElementAt(1).prezzo = 0;
                }
            }

        }

        CalcolaPrezzo();
    }

    /// <summary>
    /// Toggles an extra, capped at three selected. Prices are never changed, so each extra adds its
    /// own prezzo.
    /// </summary>
    public void SettaAggiunteOn(int id)
    {
        //Cambiamento valori per tutti gli elementi di aggiunte.
        
        if (_listaAggiunte.First(x => x.Id == id).isSelected)
        {
            _listaAggiunte.First(x => x.Id == id).isSelected = false;
            _listaAggiunte.First(x => x.Id == id).ImageUrl = (_uncheckedBox);


        }
        else
        {
            //Al massimo tre elementi selezionabili
            if (_listaAggiunte.Where(x => x.isSelected).Count() == 3)
            {
                // A fourth extra is ignored, and Prezzo is not recalculated.
                return;
            }
            if (_listaAggiunte.Where(x => x.isSelected).Count() < 3)
            {
                _listaAggiunte.First(x => x.Id == id).isSelected = true;
                _listaAggiunte.First(x => x.Id == id).ImageUrl = (_checkedBox);
            }
        }

        CalcolaPrezzo();
    }
    /// <summary>
    /// Toggles a sauce with no limit, then recalculates the price.
    /// </summary>
    public void SettaSalseOn(int id)
    {
        //Cambiamento valori per tutti gli elementi delle salse.

        if (_listaSalse.First(x => x.Id == id).isSelected)
        {
            _listaSalse.First(x => x.Id == id).isSelected = false;
            _listaSalse.First(x => x.Id == id).ImageUrl = (_uncheckedBox);
        }
        else
        {
            _listaSalse.First(x => x.Id == id).isSelected = true;
            _listaSalse.First(x => x.Id == id).ImageUrl = (_checkedBox);
        }
        CalcolaPrezzo();
    }

    #endregion
    /// <summary>
    /// Appends the G.FREE option when IsGF is set, then builds an ElementoOrdine from this view
    /// model and adds it to the global order.
    /// </summary>
    public void AggiungiOrdine()
    {

        //aggiunge l'elemento sconto zendaren free se l'elemento è free
        MenuElem elemfree = Globali.oggettoMenu.listaOpzione.FirstOrDefault(x => x.nome == "G.FREE");
        if (IsGF)
        {
            CompostoSubItem sub = new CompostoSubItem(elemfree);
            _listaOpzione.Add(sub);
        }

        // Built after the G.FREE option is appended, so that option is already in _listaOpzione
        // when the order element reads this view model.
        ElementoOrdine elem = new ElementoOrdine(this);


        //aggiungo elemento all'ordine
        Globali.ordineViewModel.ordine.Add(elem);


        //ricalcolo del prezzo
        Globali.ordineViewModel.RicalcolaTotale();

    }


    #endregion















}
