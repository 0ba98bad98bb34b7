/*
 * ElementoOrdine models one order line. It is either a plain item copied from a GenericItem, or a
 * composed sandwich built from a CompostoItem or a CompostoViewModel. For a sandwich, each
 * ingredient becomes a child ElementoOrdine in Componenti, usually stamped with the parent's guid,
 * and Descrizione is built from the ingredients' nomeApp values. AddComposto fills an already
 * created element the same way. Only Quantita raises PropertyChanged, so bindings refresh on
 * quantity changes only.
 */
using TalleRex.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using SharedObjects;
using System.ComponentModel;

namespace TalleRex.Models
{
    public class ElementoOrdine : INotifyPropertyChanged
    {
        /// <summary>
        /// The composed constructors and AddComposto copy this value into most child components,
        /// which ties them to their parent; the GenericItem constructor always generates a fresh
        /// one.
        /// </summary>
        public Guid guid { get; set; }
        public int Id { get; set; }
        public tipoItem Tipo { get; set; }
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public bool isGf { get; set; }

        /// <summary>
        /// Returns false for a null or zero-length Descrizione; a string of only spaces still
        /// counts as visible. No change notification is raised for it when Descrizione changes.
        /// </summary>
        public bool VisualizzaDescrizione
        {
            get {
                if (Descrizione == null)
                    return false;
                if (Descrizione.Length == 0)
                    return false;
                return true;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check lets the setter run when no view has subscribed yet.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
            {
            if (PropertyChanged != null)
                {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int _quantita;
        public int Quantita
        {
            get { return _quantita; }
            // Notifies on every assignment, even when the value is unchanged.
            set { _quantita = value; OnPropertyChanged("Quantita"); }
        }
        public double Prezzo { get; set; }
        public string Categoria { get; set; }
        public string Link { get; set; }

        /// <summary>
        /// A public field rather than a property, so assigning a new list raises no notification.
        /// Every constructor initialises it, so it is non-null after construction unless
        /// reassigned.
        /// </summary>
        public List<ElementoOrdine> Componenti;
        public ElementoOrdine() {
            Descrizione = "";
            Componenti = new List<ElementoOrdine>();
        }

        /// <summary>
        /// The parent price is taken directly from ce.Prezzo, not summed from the components. Only
        /// the meat child gets a Nome. Example: with meat nomeApp A and one side B, Descrizione
        /// ends as "Panino: A B " (trailing space), and Componenti holds two entries, each with
        /// Quantita 1.
        /// </summary>
        public ElementoOrdine(CompostoItem ce)
        {
            Componenti = new List<ElementoOrdine>();
            Categoria = "Composto";
            Tipo = tipoItem.COMPOSTO;
            Nome = ce.Nome;
            Descrizione = "";
            Quantita = 1;
            Prezzo = ce.Prezzo;
            Id = ce.Id;
            guid = Guid.NewGuid();
            isGf = ce.IsGf;
            // Replaces the empty string set above, so the description always starts with this
            // prefix.
            Descrizione = "Panino: ";
            ElementoOrdine tmp = new ElementoOrdine();
            tmp.guid = this.guid;
            tmp.Tipo = tipoItem.CARNE;
            tmp.Quantita = 1;
            tmp.Nome = ce._carne.nome;
            tmp.Id = ce._carne.id;
            tmp.Prezzo = ce._carne.prezzo;
            Descrizione += ce._carne.nomeApp + " ";
            Componenti.Add(tmp);
            foreach (MenuElem x in ce._contorni)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.CONTORNO;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp+" ";
                Componenti.Add(el);
            }
            foreach (MenuElem x in ce._aggiunte)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.AGGIUNTA;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp + " ";
                Componenti.Add(el);
            }
            foreach (MenuElem x in ce._formaggi)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.FORMAGGIO;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp + " ";
                Componenti.Add(el);
            }
            foreach (MenuElem x in ce._salse)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.SALSA;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp + " ";
                Componenti.Add(el);
            }
        }
        /// <summary>
        /// Only sub-items flagged isSelected become components. The name is fixed and the image
        /// link is built from Globali.sitoImmagini. Unlike the CompostoItem constructor,
        /// Descrizione has no "Panino: " prefix.
        /// </summary>
        public ElementoOrdine(CompostoViewModel ce)
        {
            Componenti = new List<ElementoOrdine>();
            Categoria = "Composto";
            Tipo = tipoItem.COMPOSTO;
            Nome = "Panino Composto";
            Descrizione = "";
            Quantita = 1;
            Link = Globali.sitoImmagini+"composto.png";
            Prezzo = ce.Prezzo;
            guid = Guid.NewGuid();
            isGf = ce.IsGF;
            Descrizione= "";
            if(ce.IsGF)
            {
                // First throws InvalidOperationException if the options list has no entry whose
                // nome is "G.FREE". The gluten-free option is added before the meat, so it is the
                // first component.
                CompostoSubItem m = ce._listaOpzione.First(x => x._menuElem.nome == "G.FREE");
                ElementoOrdine tmp = new ElementoOrdine();
                tmp.guid = this.guid;
                tmp.Tipo = tipoItem.OPZIONE;
                tmp.Quantita = 1;
                tmp.Prezzo = m.prezzo;
                tmp.Id = m.Id;
                Descrizione += "G.FREE ";
                Componenti.Add(tmp);
            }
            ElementoOrdine tmp2 = new ElementoOrdine();
            tmp2.guid = this.guid;
            tmp2.Tipo = tipoItem.CARNE;
            tmp2.Quantita = 1;
            // Exactly one selected meat is expected. If none is selected, each of these First
            // calls throws; the lookup is repeated four times.
            tmp2.Nome = ce._listaCarne.First(x=>x.isSelected).nome;
            tmp2.Id = ce._listaCarne.First(x => x.isSelected).Id;
            tmp2.Prezzo = ce._listaCarne.First(x => x.isSelected).prezzo;
            Descrizione += ce._listaCarne.First(x => x.isSelected)._menuElem.nomeApp + " ";
            Componenti.Add(tmp2);
            foreach (CompostoSubItem x in ce._listaContorni.Where(x=>x.isSelected))
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.CONTORNO;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.Id;
                Descrizione = Descrizione + x._menuElem.nomeApp + " ";
                Componenti.Add(el);
            }
            foreach (CompostoSubItem x in ce._listaAggiunte.Where(x => x.isSelected))
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.AGGIUNTA;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.Id;
                Descrizione = Descrizione + x._menuElem.nomeApp + " ";
                Componenti.Add(el);
            }
            foreach (CompostoSubItem x in ce._listaFormaggi.Where(x => x.isSelected))
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.FORMAGGIO;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.Id;
                Descrizione = Descrizione + x._menuElem.nomeApp + " ";
                Componenti.Add(el);
            }
            // Sauces take a different path. Each is built through the GenericItem constructor, so
            // it gets its own new guid rather than the parent's. It is not appended to
            // Descrizione, and its price is subtracted from the parent's Prezzo. Example: a parent
            // Prezzo of 8.0 with one selected sauce priced 0.5 ends at 7.5.
            foreach (CompostoSubItem x in ce._listaSalse.Where(x => x.isSelected))
            {
                ElementoOrdine tmp = new ElementoOrdine(new GenericItem(x._menuElem));
                Prezzo -= tmp.Prezzo;

                tmp.Tipo = tipoItem.SALSA;
                tmp.Quantita = 1;
                Componenti.Add(tmp);
            }
            // Empties the view model's sauce list as a side effect. Building a second element from
            // the same view model will therefore include no sauces and subtract nothing.
            ce._listaSalse.Clear();
        }
        /// <summary>
        /// Tipo is not set, so it keeps the enum default IMMORTALE, and isGf stays false. Every
        /// call gives the element a new guid.
        /// </summary>
        public ElementoOrdine(GenericItem gi)
        {
            Componenti = new List<ElementoOrdine>();
            Categoria = gi.Categoria;
            Nome = gi.Nome;
            Descrizione = gi.Descrizione;
            Quantita = gi.Quantita;
            Link = gi.Link;
            Prezzo = gi.Prezzo;
            Id = gi.Id;
            guid = Guid.NewGuid();
        }
        /// <summary>
        /// Turns an existing element into a composed sandwich in place. It overwrites isGf, Prezzo,
        /// Tipo and Descrizione, but appends to Componenti without clearing it, so calling it twice
        /// duplicates the components. Children get whatever guid this element already has. Nome,
        /// Id, Quantita and Categoria are left untouched.
        /// </summary>
        public void AddComposto(CompostoItem ce)
        {
            isGf = ce.IsGf;
            Prezzo = ce.Prezzo;
            Tipo = tipoItem.COMPOSTO;
            Descrizione = "Panino: ";
            ElementoOrdine tmp = new ElementoOrdine();
            tmp.guid = this.guid;
            tmp.Tipo = tipoItem.CARNE;
            tmp.Quantita = 1;
            tmp.Nome = ce._carne.nome;
            tmp.Id = ce._carne.id;
            tmp.Prezzo = ce._carne.prezzo;
            Descrizione += ce._carne.nomeApp + " ";
            Componenti.Add(tmp);
            foreach (MenuElem x in ce._contorni)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.CONTORNO;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp + " ";
                Componenti.Add(el);
            }
            foreach (MenuElem x in ce._aggiunte)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.AGGIUNTA;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp + " ";
                Componenti.Add(el);
            }
            foreach (MenuElem x in ce._formaggi)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.FORMAGGIO;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp + " ";
                Componenti.Add(el);
            }
            foreach (MenuElem x in ce._salse)
            {
                ElementoOrdine el = new ElementoOrdine();
                el.guid = this.guid;
                el.Tipo = tipoItem.SALSA;
                el.Quantita = 1;
                el.Prezzo = x.prezzo;
                el.Id = x.id;
                Descrizione = Descrizione + x.nomeApp + " ";
                Componenti.Add(el);
            }
        }
    }
    /// <summary>
    /// Category of an order line or component. IMMORTALE is the zero value, so it is what any
    /// ElementoOrdine ends up with when Tipo is never assigned.
    /// </summary>
    public enum tipoItem
    {
        IMMORTALE,
        COMBO,
        PANINO,
        COMPOSTO,
        AGGIUNTA,
        CONTORNO,
        FRITTO,
        BIBITA,
        SALSA,
        CARNE,
        DOLCE,
        FORMAGGIO,
        KIDS,
        SALAD,
        OPZIONE
    }

}
