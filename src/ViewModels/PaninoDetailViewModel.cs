/*
 * Drives the burger detail page. Shell navigation sets Id, which loads the chosen special from
 * Globali.oggettoMenu and fills five collections of ComboElem choices for meat, cheeses,
 * additions, sauces and options. The view toggles isSelected on those choices, CalcolaPrezzo sums
 * the selected ones into Prezzo, and AggiungiOrdine turns the current selection into an
 * ElementoOrdine added to the shared order before closing the modal page. The collections are
 * created in the constructor and LoadPaninoDetail appends to them, so they must exist before Id is
 * set.
 */
namespace TalleRex.ViewModels
{
    using TalleRex.Models;
    using Microsoft.Maui.Controls;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Shell copies the Id query parameter into the Id property, whose setter starts the load.
    /// </summary>
    [QueryProperty(nameof(Id), nameof(Id))]
    class PaninoDetailViewModel : BaseViewModel
    {
        private PaninoItem _item;

        private double _prezzo;

        private double _prezzoBase;

        private string _nome;

        private string _descrizione;

        private string _link;

        private string _linkTop;

        private bool _isGf;

        private bool _isGFVisible;

        private double _prezzoGF;

        /// <summary>
        /// All five lists hold ComboElem wrappers created with IsCombo false, so each entry's
        /// prezzo equals its element's plain prezzo.
        /// </summary>
        public ObservableCollection<ComboElem> _listaCarne { get; set; }
        public ObservableCollection<ComboElem> _listaFormaggi { get; set; }
        public ObservableCollection<ComboElem> _listaAggiunte { get; set; }
        public ObservableCollection<ComboElem> _listaSalse { get; set; }
        public ObservableCollection<ComboElem> _listaOpzione { get; set; }

        public void LoadPaninoDetail(int _id)
        {
            // Both image links read the Id property rather than the _id parameter. The Id setter
            // hands SetProperty the new value before calling this method, so the two match when
            // the load is reached that way.
            LinkTop =Globali.sitoImmagini + "top/burgers/top_burger" + Id.ToString()+".png";
            Link = Globali.sitoImmagini + "burger/burger"+Id.ToString()+".png";

            // First throws if no special has this id. The wrapped PaninoItem supplies the name,
            // base price, description and the meat flags used below.
            _item = new PaninoItem( Globali.oggettoMenu.listaSpeciali.First(x => x.id == _id));
            Nome = _item.Nome;
            PrezzoBase = _item.Prezzo;
            Descrizione = _item.Descrizione;
            // Price of the option named G.FREE, shown next to the gluten-free toggle; this lookup
            // also throws if no option has that name.
            PrezzoGf = Globali.oggettoMenu.listaOpzione.First(x => x.nome == "G.FREE").prezzo;
            foreach (var elem in Globali.oggettoMenu.listaAggiunta)
            {
                _listaAggiunte.Add(new ComboElem( elem, false));
            }
            foreach (var elem in Globali.oggettoMenu.listaSalsa)
            {
                _listaSalse.Add(new ComboElem( elem, false));
            }
            foreach (var elem in Globali.oggettoMenu.listaFormaggio)
            {
                _listaFormaggi.Add(new ComboElem( elem, false));
            }
            // Meat choices depend on the burger's flags. A plain burger offers id 1, plus id 2
            // with IsMultiX2 and id 3 with IsMultiX3. isHamV2 uses ids 4, 5 and 6, and isHamV3
            // uses ids 7, 8 and 9, in the same way. For example, isHamV2 with IsMultiX2 gives ids
            // 4 and 5. If both ham flags are set, both groups are added.
            if (!(_item.isHamV2 || _item.isHamV3))
            {
                _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 1), false));
                if (_item.IsMultiX2)
                {
                    _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 2), false));
                }
                if (_item.IsMultiX3)
                {
                    _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 3), false));
                }
            }
            else
            {
                if (_item.isHamV2)
                {
                    _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 4), false));
                    if (_item.IsMultiX2)
                    {
                        _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 5), false));
                    }
                    if (_item.IsMultiX3)
                    {
                        _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 6), false));
                    }
                }
                if (_item.isHamV3)
                {
                    _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 7), false));
                    if (_item.IsMultiX2)
                    {
                        _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 8), false));
                    }
                    if (_item.IsMultiX3)
                    {
                        _listaCarne.Add(new ComboElem(Globali.oggettoMenu.listaCarne.First(x => x.id == 9), false));
                    }
                }
            }
            foreach (var elem in Globali.oggettoMenu.listaOpzione)
            {
                _listaOpzione.Add(new ComboElem(elem, false));
            }

            
            // Must run after the options list is filled, because the IsGf setter looks up the
            // G.FREE entry there. Setting false deselects that entry, and the toggle is shown only
            // for gluten-free burgers.
            IsGf = false;
            IsGfVisible = _item.IsGf;

            // Preselects the first meat and the first cheese. Each branch above adds at least one
            // meat, but an empty cheese list makes First throw.
            _listaCarne.First().isSelected = true;
            _listaFormaggi.First().isSelected = true;
        }
        public string Link
        {
            get => _link;
            set => SetProperty(ref _link, value);
        }
        public string LinkTop
        {
            get => _linkTop;
            set => SetProperty(ref _linkTop, value);
        }


        private int _id = -1;
        public int Id
        {
            get { return _id; }
            set
            {
                SetProperty(ref _id, value);
                LoadPaninoDetail(value);
            }
        }

        public string Nome
        {
            get { return _nome; }
            set { SetProperty(ref _nome, value); }
        }

        public string Descrizione
        {
            get { return _descrizione; }
            set
            {
                SetProperty(ref _descrizione, value);
            }
        }

        /// <summary>
        /// Keeps the G.FREE option's isSelected in step with the toggle, so CalcolaPrezzo adds its
        /// price when IsGf is true.
        /// </summary>
        public bool IsGf
        {
            get { return _isGf; }
            set
            {
                SetProperty(ref _isGf, value);
                _listaOpzione.First(x=>x.nome=="G.FREE").isSelected = value;
            }


        }
        public bool IsGfVisible
        {
            get { return _isGFVisible; }
            set
            {
                SetProperty(ref _isGFVisible, value);
            }


        }

        public double PrezzoGf
        {
            get => _prezzoGF;
            set => SetProperty(ref _prezzoGF, value);
        }

        public double Prezzo
        {
            get => _prezzo;  // Restituisce il valore del prezzo
            set => SetProperty(ref _prezzo, value);
            
        }
        public double PrezzoBase
        {
            get => _prezzoBase;
            set => SetProperty(ref _prezzoBase, value);
        }

        /// <summary>
        /// Starts from the burger's base price and adds the plain prezzo of every selected meat,
        /// addition, sauce and option; cheeses are not summed. For example, a base of 8.0 with a
        /// selected meat at 2.0 and G.FREE at 1.0 gives 11.0, which is stored in Prezzo and
        /// returned.
        /// </summary>
        public double CalcolaPrezzo()
        {
            double p=_item.Prezzo;
            foreach (var x in _listaCarne.Where(x => x.isSelected))
            {
                p += x._elem.prezzo;
            }
            foreach (var x in _listaAggiunte.Where(x => x.isSelected))
            {
                p += x._elem.prezzo;
            }
            foreach (var x in _listaSalse.Where(x => x.isSelected))
            {
                p += x._elem.prezzo;
            }
            foreach (var x in _listaOpzione.Where(x => x.isSelected))
            {
                p += x._elem.prezzo;
            }
            Prezzo = p;
            return p;
        }

        public PaninoDetailViewModel()
        {
            _listaCarne = new ObservableCollection<ComboElem>();
            _listaAggiunte = new ObservableCollection<ComboElem>();
            _listaSalse = new ObservableCollection<ComboElem>();
            _listaFormaggi = new ObservableCollection<ComboElem>();
            _listaOpzione = new ObservableCollection<ComboElem>();

        }

        /// <summary>
        /// Closes the modal page and then sends the shell to the home page; because it is async
        /// void, callers do not await it.
        /// </summary>
        private async void OnCancel()
        {
            await Application.Current.MainPage.Navigation.PopModalAsync();
            Globali._appShell.GoToHome();
        }

        /// <summary>
        /// Builds one order line with quantity 1 from the current selection. Prezzo holds the value
        /// last stored by CalcolaPrezzo, so that method must run after the final selection change.
        /// </summary>
        public void AggiungiOrdine()
        {
            ElementoOrdine e = new ElementoOrdine();
            e.Tipo = tipoItem.PANINO;
            e.Id = this.Id;
            e.Prezzo = Prezzo;
            e.Nome = Nome;
            e.Link = Link;
            e.Quantita = 1;
            // First throws if no meat is selected; the meat name always forms the first line of
            // Descrizione.
            var carne=_listaCarne.First(x => x.isSelected);
            e.Descrizione += carne.nome + Environment.NewLine ;
            String aggiunte="";
            // Each group is joined with commas onto its own line and skipped when nothing in it is
            // selected; for example, two selected additions A and B add the line "A, B".
            foreach (var  a in _listaAggiunte)
            {
                if (a.isSelected)
                {
                    if (aggiunte.Length==0)
                    {
                        aggiunte += a.nome;
                    }
                    else
                    {
                        aggiunte += ", " + a.nome;
                    }
                }
            }
            if (aggiunte.Length > 0)
            {
                e.Descrizione += aggiunte + Environment.NewLine;
            }
            String salse = "";
            foreach (var a in _listaSalse)
            {
                if (a.isSelected)
                {
                    if (salse.Length == 0)
                    {
                        salse += a.nome;
                    }
                    else
                    {
                        salse += ", " + a.nome;
                    }
                }
            }
            if (salse.Length > 0)
            {
                e.Descrizione += salse+Environment.NewLine;
            }
            String formaggi = "";
            foreach (var a in _listaFormaggi)
            {
                if (a.isSelected)
                {
                    if (formaggi.Length == 0)
                    {
                        formaggi += a.nome;
                    }
                    else
                    {
                        formaggi += ", " + a.nome;
                    }
                }
            }
            if (formaggi.Length > 0)
            {
                e.Descrizione += formaggi + Environment.NewLine;
            }

            String opzione = "";
            foreach (var a in _listaOpzione)
            {
                if (a.isSelected)
                {
                    if (opzione.Length == 0)
                    {
                        opzione += a.nome;
                    }
                    else
                    {
                        opzione += ", " + a.nome;
                    }
                }
            }

            if (opzione.Length > 0)
            {
                e.Descrizione += opzione + Environment.NewLine;
            }
            // The line is added to the shared order and its total is recalculated before the page
            // closes.
            Globali.ordineViewModel.ordine.Add(e);
            Globali.ordineViewModel.RicalcolaTotale();
            OnCancel();

        }

        public void OnAppearing()
        {

        }
    }
}
