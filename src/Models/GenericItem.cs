/*
 * Turns a menu element of any category into a list row with notifying name, price, description,
 * quantity, visibility and image link. Setting Quantita recomputes PrezzoTotale as Prezzo times
 * Quantita. The constructor picks the image folder from the element's category. Categoria and IsGF
 * are stored without raising PropertyChanged.
 */
using System;
using System.ComponentModel;
using SharedObjects;
namespace TalleRex.Models
{
    public class GenericItem : INotifyPropertyChanged
    {
        int _id;
        string _nome;
        double _prezzo;
        string _descrizione;
        bool _isMulti;
        int _quantita;
        double _prezzoTotale;
        string _link;
        string _categoria;
        bool _isGF;

        bool _isVisible;

        /// <summary>
        /// Read from Globali on each access, not stored per item.
        /// </summary>
        public int LarghezzaImmagineLista { get=>Globali.larghezzaImmagineLista; }
        public string Categoria
        {
            get => _categoria;
            set
            {
                _categoria = value;
            }
        }

        public bool IsGF
        {
            get => _isGF;
            set
            {
                _isGF = value;
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }
        public string Link
        {
            get => _link;
            set
            {
                _link = value;
                OnPropertyChanged("Link");
            }
        }

        public int Quantita
        {
            get => _quantita;
            set
            {
                _quantita = value;
                OnPropertyChanged("Quantita"); // Notifica
                // Only a quantity change recalculates the total. Setting Prezzo later leaves
                // PrezzoTotale at its old value until Quantita is set again.
                AggiornaTotale();
            }
        }

        public double PrezzoTotale
        {
            get => _prezzoTotale;
            set
            {
                _prezzoTotale = value;
                OnPropertyChanged("PrezzoTotale"); // Notifica
            }
        }
        private void AggiornaTotale()

        {
            // For example, Prezzo 3.5 and Quantita 2 give a PrezzoTotale of 7.0, which raises its
            // own notification.
            PrezzoTotale = Prezzo * Quantita;
        }

        public GenericItem(MenuElem m)
        {
            Categoria = m.categoria;
            IsVisible = true;
            IsGF = m.isGF;
            // Prezzo is assigned while _quantita is still 0, and the Prezzo setter does not
            // recompute the total, so PrezzoTotale stays 0 until Quantita is set.
            Prezzo = m.prezzo;
            // Id is set before the switch because the image link below appends it.
            Id = m.id;
            Nome = m.nomeApp;
            Descrizione =m.ingredienti;
            
            String l = "";
            switch (m.categoria)
            {
                case "PANINO":
                    // For PANINO, isKids wins over isSalad when both are set; any other panino
                    // uses the immortale folder.
                    if (m.isKids)
                    { l = "kids/kids"; }
                    else if (m.isSalad)
                    {
                        l = "salad/salad";
                    }
                    else
                    { l = "immortale/immortale"; }
                    break;
                case "FRITTO":
                    l = "fritto/fritto"; break;
                case "BIBITA":
                    l = "bibita/bibita"; break;
                case "AGGIUNTA":
                    l = "aggiunta/aggiunta"; break;
                case "CONTORNO":
                    l = "contorno/contorno"; break;
                case "DOLCE":
                    l = "dolce/dolce"; break;
                case "SALSA":
                    l = "salsa/salsa"; break;
            }
            // A category matching no case leaves l empty, so the link is just sitoImmagini plus
            // the id and .png. For example, FRITTO with id 12 gives sitoImmagini followed by
            // fritto/fritto12.png.
            Link = Globali.sitoImmagini  + l+Id.ToString()+".png";
        }
        

        public int Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Nome
        {
            get => _nome;
            set
            {
                _nome = value;
                OnPropertyChanged("Nome");
            }
        }
        public string Descrizione
        {
            get => _descrizione;
            set
            {
                _descrizione = value;
                OnPropertyChanged("Descrizione");
            }
        }

        public double Prezzo
        {
            get => _prezzo;  // Restituisce il valore del prezzo
            set
            {
                _prezzo = value;  // Imposta il prezzo
                OnPropertyChanged("Prezzo");  // Notifica che la proprietà Prezzo è cambiata
            }

        }

        // INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
