/*
 * Represents one selectable sub-item of a composed item, built from a menu element, with notifying
 * flags for selection and visibility and a notifying image source. The price is taken once from
 * the element and then kept separately. Name, description, combo price and id are read live from
 * the element.
 */
namespace TalleRex.Models
{
    using Microsoft.Maui.Controls;
    using SharedObjects;
    using System.ComponentModel;

    public class CompostoSubItem : INotifyPropertyChanged
    {
        public MenuElem _menuElem;
        private bool _isSelected;
        private double _prezzo;
        private bool _isVisible=true;
        private bool _showUnchecked;
        private ImageSource _imageUrl;

        public CompostoSubItem( MenuElem m)
        {
            _menuElem = m;
            _prezzo = m.prezzo;
            _isSelected = false;
        }
       

        public ImageSource ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                OnPropertyChanged("ImageUrl");
            }
        }
        /// <summary>
        /// Setting isSelected always sets isUnchecked to the opposite value. Because the
        /// constructor writes _isSelected directly, both flags stay false until isSelected is first
        /// assigned.
        /// </summary>
        public bool isSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                isUnchecked = !value;
                OnPropertyChanged("isSelected");
            }
        }
        public bool isUnchecked
        {
            get { return _showUnchecked; }
            set
            {
                _showUnchecked = value;
                OnPropertyChanged("isUnchecked");
                
            }
        }
        public bool isVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged("isVisible");
            }
        }


        public int Id { get => _menuElem.id; }
        public string nome { get => _menuElem.nomeApp; }
        public string descrizione { get => _menuElem.ingredienti; }
        /// <summary>
        /// Starts as m.prezzo but can be overridden; prezzoMenu keeps reading the element.
        /// </summary>
        public double prezzo
        {
            get => _prezzo;
            set
            {
                _prezzo = value;
                OnPropertyChanged("prezzo");
            }
        }
        public double prezzoMenu { get => _menuElem.prezzoMenu; }
        /// <summary>
        /// Built from Id; for example, id 7 gives sitoImmagini followed by combo/combo7.png.
        /// </summary>
        public string link { get =>Globali.sitoImmagini+ "combo/combo" + Id.ToString() + ".png"; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
