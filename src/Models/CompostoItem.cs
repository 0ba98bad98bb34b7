/*
 * Holds the parts of a composed item: one meat element and lists of additions, sides, cheeses,
 * sauces and options, plus a name, price, description, image link and gluten-free flag. The lists
 * start empty and are public fields, so callers fill them directly without any change
 * notification. Only the property setters raise PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SharedObjects;
namespace TalleRex.Models
{
    public class CompostoItem : INotifyPropertyChanged
    {
        public MenuElem _carne;
        public List<MenuElem> _aggiunte = new List<MenuElem>();
        public List<MenuElem> _contorni = new List<MenuElem>();
        public List<MenuElem> _formaggi = new List<MenuElem>();
        public List<MenuElem> _salse = new List<MenuElem>();
        public List<MenuElem> _opzioni = new List<MenuElem>();
        public string _nome;
        public double _prezzo;
        public string _descrizione;

        string _link;

        bool _isGF;

        /// <summary>
        /// Id has no field of its own: it reads and writes the id of _carne. _carne must therefore
        /// be assigned before Id is read or set, or a NullReferenceException follows.
        /// </summary>
        public int Id
        {
            get => _carne.id;
            set
            {
                _carne.id = value;
                OnPropertyChanged("Id");
            }
        }
        public bool IsGf
        {
            get => _isGF;
            set
            {
                _isGF = value;
                OnPropertyChanged("IsGf");
            }
        }

        /// <summary>
        /// Nome and Prezzo wrap the public _nome and _prezzo fields; writing those fields directly
        /// skips the notification.
        /// </summary>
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

        public double Prezzo
        {
            get => _prezzo;
            set
            {
                _prezzo = value;
                OnPropertyChanged("Prezzo");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
