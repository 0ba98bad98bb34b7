/*
 * Wraps one menu element as a selectable choice for the burger detail screen, raising change
 * notifications for IsCombo and isSelected. The price it shows depends on IsCombo, and isVisible
 * reports false for entries whose price works out to zero.
 */
namespace TalleRex.Models
{
    using SharedObjects;
    using System.ComponentModel;

    public class ComboElem : INotifyPropertyChanged
    {
        public MenuElem _elem { get; set; }
        private bool _isCombo;
        private bool _isSelected;

        public bool IsCombo
        {
            get { return _isCombo; }
            set
            {
                _isCombo = value;
                OnPropertyChanged("IsCombo");
            }
        }
        public bool isSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("isSelected");
            }
        }
        public string nome => _elem.nomeApp;
        /// <summary>
        /// Returns prezzoMenu when the element is used in a combo, otherwise the plain prezzo.
        /// </summary>
        public double prezzo
        {
            get
            {
                if (IsCombo)
                {
                    return _elem.prezzoMenu;
                }

                return _elem.prezzo;
            }
        }
        public bool isVisible//serve per i toppings che hanno prezzo 0
        {
            get
            {
                // A zero price, as for free toppings, gives false; the test uses the
                // combo-dependent prezzo above.
                if (prezzo == 0)
                {
                    return false;
                }
                return true;
            }
            set
            {

            }
        }




        public ComboElem(MenuElem b, bool isCombo)
        {
            // Keeps what copia returns rather than b itself, so later changes made through _elem
            // go to that returned object.
            _elem = b.copia();
            IsCombo = isCombo;
            isSelected = false;
        }



        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
