/*
 * Holds the selectable items of one menu category and turns the chosen quantities into order
 * lines. The constructor reads the shared menu in Globali.oggettoMenu and fills only the
 * collection that matches its category string, so the other six collections stay empty for the
 * life of the instance. The bound page changes each item's Quantita. getCalcolaTotaleSelezionato
 * then sums PrezzoTotale into TotaleSelezionato, Azzera clears quantities and total, and
 * AggiungiOrdine passes every item with a positive quantity to Globali.AddElemToOrdine. The IsGF
 * flag, arriving as a navigation parameter, filters and reprices the IMMORTALE items and adds the
 * G.FREE option to their order lines.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using TalleRex.Models;
using TalleRex.Views;
using SharedObjects;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Xml.Serialization;

namespace TalleRex.ViewModels
{
    /// <summary>
    /// Shell navigation copies a query parameter named IsGF into the IsGF property, so its setter,
    /// and with it LoadElementiGF, runs on navigation.
    /// </summary>
    [QueryProperty(nameof(IsGF), nameof(IsGF))]
    public class GenericItemViewModel: BaseViewModel
    {
        //Creo una lista osservabile
        public ObservableCollection<GenericItem> immortaleItems { get; set; }
        /// <summary>
        /// Only the collection matching the constructor's category gets items; the rest remain
        /// empty but non-null, so Azzera and getCalcolaTotaleSelezionato can walk all seven without
        /// checks.
        /// </summary>
        public ObservableCollection<GenericItem> bibitaItems { get; set; }
        public ObservableCollection<GenericItem> dolceItems { get; set; }
        public ObservableCollection<GenericItem> salsaItems { get; set; }
        public ObservableCollection<GenericItem> frittoItems { get; set; }
        public ObservableCollection<GenericItem> insalataItems { get; set; }
        public ObservableCollection<GenericItem> kidsItems { get; set; }
        private double _totaleSelezionato;
        /// <summary>
        /// Stored by the constructor, but AggiungiOrdine takes its category as a parameter instead
        /// of reading this field.
        /// </summary>
        string categoria;

        private bool _isGF;
        /// <summary>
        /// Read once when the instance is created, before the constructor body runs; First throws
        /// InvalidOperationException if listaOpzione has no option named exactly "G.FREE", so
        /// construction fails for every category in that case.
        /// </summary>
        private double PrezzoGf = Globali.oggettoMenu.listaOpzione.First(x => x.nome == "G.FREE").prezzo;


        public double TotaleSelezionato
        {
            get { return _totaleSelezionato; }
            set
            {
                SetProperty(ref _totaleSelezionato, value);
            }
        }
        public bool IsGF
        {
            get { return _isGF; }
            set
            {
                // The flag is stored before LoadElementiGF runs, so AggiungiOrdine later sees the
                // same value that drove the filtering; the call happens on every assignment,
                // including false.
                SetProperty(ref _isGF, value);
                LoadElementiGF(value);
            }
        }
        /// <summary>
        /// Carica se GF gli elementi GF ed eventuali prezzi aggiuntivi!
        /// </summary>
        /// <param name="isgf"></param>
        public void LoadElementiGF(bool isgf)
        {
           
            // Only true does anything: GF items become visible with PrezzoGf added, the others are
            // hidden. False neither shows hidden items again nor lowers any price. Since the
            // surcharge is added to the current Prezzo, a base of 8 with PrezzoGf 1.5 becomes 9.5
            // after one true assignment and 11 after another. For categories other than IMMORTALE
            // the collection is empty and nothing changes.
            if (isgf)
            {
                foreach (GenericItem item in immortaleItems)
                {
                    if (item.IsGF)
                    {
                        item.IsVisible = true;
                        item.Prezzo += PrezzoGf;
                    }
                    else
                        item.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Resets quantities and the total together so TotaleSelezionato matches the items
        /// afterwards; Prezzo and IsVisible are left as they are, so any G.FREE surcharge and
        /// filtering remain.
        /// </summary>
        public void Azzera()
        {
            foreach (GenericItem item in immortaleItems)
            {
                item.Quantita = 0;
            }
            foreach (GenericItem item in bibitaItems)
            {
                item.Quantita = 0;
            }
            foreach (GenericItem item in dolceItems)
            {
                item.Quantita = 0;
            }
            foreach (GenericItem item in salsaItems)
            {
                item.Quantita = 0;
            }
            foreach (GenericItem item in frittoItems)
            {
                item.Quantita = 0;
            }
            foreach (GenericItem item in insalataItems)
            {
                item.Quantita = 0;
            }
            foreach (GenericItem item in kidsItems)
            {
                item.Quantita = 0;
            }

            TotaleSelezionato = 0;
        }
        /// <summary>
        /// Rebuilds the total from zero rather than adjusting it, so it must be called after
        /// quantities change. Each += goes through the property setter, which raises a change
        /// notification whenever the running sum changes. Example: items with PrezzoTotale 3.5 and
        /// 2 take the total 0 → 3.5 → 5.5.
        /// </summary>
        public void getCalcolaTotaleSelezionato()
        {
            TotaleSelezionato = 0;
            foreach (GenericItem item in immortaleItems)
            {
                TotaleSelezionato += item.PrezzoTotale;
            }
            foreach (GenericItem item in bibitaItems)
            {
                TotaleSelezionato += item.PrezzoTotale;
            }
            foreach (GenericItem item in dolceItems)
            {
                TotaleSelezionato += item.PrezzoTotale;
            }
            foreach (GenericItem item in salsaItems)
            {
                TotaleSelezionato += item.PrezzoTotale;
            }
            foreach (GenericItem item in frittoItems)
            {
                TotaleSelezionato += item.PrezzoTotale;
            }
            foreach (GenericItem item in insalataItems)
            {
                TotaleSelezionato += item.PrezzoTotale;
            }
            foreach (GenericItem item in kidsItems)
            {
                TotaleSelezionato += item.PrezzoTotale;
            }
       }
       /// <summary>
       /// Category strings must match exactly, including case; an unknown string leaves every
       /// collection empty. Entries with an empty nome are skipped in every list. IMMORTALE, SALAD
       /// and KIDS all draw from listaSpeciali, split by isKids and isSalad, so an entry with
       /// neither flag appears only under IMMORTALE, and one with both appears under SALAD and
       /// KIDS.
       /// </summary>
       public GenericItemViewModel( string _categoria)
       {
            categoria = _categoria;
            immortaleItems = new ObservableCollection<GenericItem>();
            bibitaItems = new ObservableCollection<GenericItem>();
            dolceItems = new ObservableCollection<GenericItem>();
            salsaItems = new ObservableCollection<GenericItem>();
            frittoItems = new ObservableCollection<GenericItem>();
            insalataItems = new ObservableCollection<GenericItem>();
            kidsItems = new ObservableCollection<GenericItem>();

            switch (_categoria)
            {
                case "IMMORTALE":
                    foreach (MenuElem elem in Globali.oggettoMenu.listaSpeciali.Where(x => x.nome != "" && x.isKids == false && x.isSalad == false).ToList())
                    {
                        immortaleItems.Add(new GenericItem(elem) );   
                    }
                    break;
                case "BIBITA":
                    foreach (MenuElem elem in Globali.oggettoMenu.listaBibita.Where(x => x.nome != "").ToList())
                    {
                        bibitaItems.Add(new GenericItem(elem));
                    }
                    break;
                case "FRITTO":
                    foreach (MenuElem elem in Globali.oggettoMenu.listaFritto.Where(x => x.nome != "").ToList())
                    {
                        frittoItems.Add(new GenericItem(elem) );
                    }
                    break;
                case "DOLCE":
                    foreach (MenuElem elem in Globali.oggettoMenu.listaDolce.Where(x => x.nome != "").ToList())
                    {
                        dolceItems.Add(new GenericItem(elem));
                    }
                    break;
                case "SALSA":
                    foreach (MenuElem elem in Globali.oggettoMenu.listaSalsa.Where(x => x.nome != "").ToList())
                    {
                        salsaItems.Add(new GenericItem(elem));
                    }
                    break;
                case "SALAD":
                    foreach (MenuElem elem in Globali.oggettoMenu.listaSpeciali.Where(x => x.nome != "" && x.isSalad == true).ToList())
                    {
                        insalataItems.Add(new GenericItem(elem) );
                    }
                    break;
                case "KIDS":
                    foreach (MenuElem elem in Globali.oggettoMenu.listaSpeciali.Where(x => x.nome != "" && x.isKids == true).ToList())
                    {
                        kidsItems.Add(new GenericItem(elem) );
                    }
                    break;
            }
        }
        /// <summary>
        /// The collection is picked by cat, not by the stored categoria; since only the
        /// constructor's collection has items, a cat that differs from it adds nothing. Each item
        /// with Quantita above zero becomes one ElementoOrdine built from the GenericItem and
        /// tagged with the matching tipoItem, while items at zero are skipped.
        /// </summary>
        public void AggiungiOrdine( string cat)
        {
            switch (cat)
            {
                case "IMMORTALE":
                    foreach (GenericItem item in immortaleItems.Where(x => x.Quantita > 0))
                    {
                        //SE DEVONO ESSERE GF
                        //devo andarmi a prendere l'opzione GF e metterla nella lista dei componenti!
                        // è nel menù oggettoMenu.listaOpzione
                        ElementoOrdine? componenteGf = null;
                        // The G.FREE component is built anew for each item, each with its own
                        // Guid, so no two order lines share a component object.
                        if (IsGF)
                        {
                            MenuElem componente = Globali.oggettoMenu.listaOpzione.FirstOrDefault(x => x.nome == "G.FREE");
                            componenteGf = new ElementoOrdine
                            {
                                guid = Guid.NewGuid(),
                               Categoria= componente.categoria,
                                Nome = componente.nome,
                                Prezzo = componente.prezzo,
                                Id = componente.id
                            };
                        }


                        ElementoOrdine el =new ElementoOrdine(item);
                        if(componenteGf!=null)
                        {
                            // An item named X is recorded as "G.FREE X", and the option, with its
                            // own price, is added to the line's components.
                            el.Nome = componenteGf.Nome +" "+ el.Nome;   
                            el.Componenti.Add(componenteGf);
                        }
                        // Set from the view-model flag even when false, so non-GF lines carry an
                        // explicit false.
                        el.isGf = IsGF;
                        el.Tipo = tipoItem.IMMORTALE;

                        Globali.AddElemToOrdine(el);
                    }
                    break;
                case "FRITTO":
                    foreach (GenericItem item in frittoItems.Where(x => x.Quantita > 0))
                    {
                        Globali.AddElemToOrdine(new ElementoOrdine(item)  {Tipo = tipoItem.FRITTO });
                    }
                    break;
                case "BIBITA":
                    foreach (GenericItem item in bibitaItems.Where(x => x.Quantita > 0))
                    {
                        Globali.AddElemToOrdine(new ElementoOrdine(item) { Tipo = tipoItem.BIBITA });
                    }
                    break;
                case "SALSA":
                    foreach (GenericItem item in salsaItems.Where(x => x.Quantita > 0))
                    {
                        Globali.AddElemToOrdine(new ElementoOrdine(item) { Tipo = tipoItem.SALSA});
                    }
                    break;
                case "DOLCE":
                    foreach (GenericItem item in dolceItems.Where(x => x.Quantita > 0))
                    {
                        Globali.AddElemToOrdine(new ElementoOrdine(item) {Tipo = tipoItem.DOLCE });
                    }
                    break;
                case "KIDS":
                    foreach (GenericItem item in kidsItems.Where(x => x.Quantita > 0))
                    {
                        Globali.AddElemToOrdine(new ElementoOrdine(item) { Tipo = tipoItem.KIDS });
                    }
                    break;
                case "SALAD":
                    foreach (GenericItem item in insalataItems.Where(x => x.Quantita > 0))
                    {
                        Globali.AddElemToOrdine(new ElementoOrdine(item) { Tipo = tipoItem.SALAD});
                    }
                    break;
            }
        }
    }
}
