/*
 * Adapts a burger menu element for display: it copies the element's price, ingredients, id, name
 * and flags into notifying properties and builds its image link. The isHamV2 and isHamV3 flags are
 * public fields without notification. PaninoDetailViewModel reads them, together with IsMultiX2
 * and IsMultiX3, to decide which meat choices to offer.
 */
using System.ComponentModel;
using Microsoft.Maui;
using SharedObjects;

namespace TalleRex.Models
{
    public class PaninoItem : INotifyPropertyChanged
    {

        

        #region attributi
        MenuElem _menuElem;
        int _id;
        string _nome;//Burger Classic
        double _prezzo;
        string _descrizione;
        bool _isMultiX2;
        bool _isMultiX3;
        string _link;
        bool _isGF;
        public bool isHamV2;
        public bool isHamV3;
        /// <summary>
        /// Public and set to 0 directly in the constructor, so that first value raises no
        /// notification; use Quantita when a notification is needed.
        /// </summary>
        public int _quantita;
        #endregion
        #region metodi
        /// <summary>
        /// Keeps the passed element in _menuElem and fills each property from it through its
        /// setter, before any handler can have been attached.
        /// </summary>
        public PaninoItem(MenuElem m)
        {
            _quantita = 0;
            _menuElem = m;
            Prezzo = _menuElem.prezzo;
            Descrizione = _menuElem.ingredienti;
            Id = _menuElem.id;
            Nome = _menuElem.nomeApp;
            // Id is assigned first because the link appends it; for example, id 5 gives
            // sitoImmagini followed by burger/burger5.png.
            Link = Globali.sitoImmagini + "burger/burger" + Id.ToString() + ".png";
            IsMultiX2 = _menuElem.isMultiX2;
            IsMultiX3 = _menuElem.isMultiX3;
            IsGf = _menuElem.isGF;
            // These two go straight to the fields and raise no notification.
            isHamV2 = _menuElem.isHamV2;
            isHamV3 = _menuElem.isHamV3;
        }
        #endregion
        #region proprietà
        public int Id
        {
            get => _id;
            set
            {
                _id = value;
               
                    OnPropertyChanged("Id");
               
            }
        }
        public bool IsGf
        {
            get => _isGF;  // Restituisce il valore di _isGF
            set
            {
                _isGF = value;  // Imposta il valore di _isGF
                OnPropertyChanged("IsGf"); // Notifica che la proprietà è cambiata
            }
        }
        public bool IsMultiX2
        {
            get => _isMultiX2;  // Restituisce il valore di _isMultiX2
            set
            {
                _isMultiX2 = value;  // Imposta il valore di _isMultiX2
                OnPropertyChanged("IsMultiX2"); // Notifica che la proprietà è cambiata
            }
        }

        public bool IsMultiX3
        {
            get => _isMultiX3;
            set
            {
                _isMultiX3 = value;
                OnPropertyChanged("IsMultiX3");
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

        public string Link
        {
            get => _link;
            set
            {
                _link = value;
                OnPropertyChanged("Link");
            }
        }

        /// <summary>
        /// Price of the burger alone; PaninoDetailViewModel uses it as the starting point when
        /// summing selected extras.
        /// </summary>
        public double Prezzo
        {
            get => _prezzo;  // Restituisce il valore del prezzo
            set
            {
                _prezzo = value;  // Imposta il prezzo
                OnPropertyChanged("Prezzo");  // Notifica che la proprietà Prezzo è cambiata
            }
        }
        
        /// <summary>
        /// Quantita only notifies; unlike GenericItem, this class keeps no total price.
        /// </summary>
        public int Quantita
        {
            get => _quantita;
            set
            {
                _quantita = value;
                OnPropertyChanged("Quantita");
            }
        }
        #endregion



        // INotifyPropertyChanged implementation
        #region implementazioni_varie
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
