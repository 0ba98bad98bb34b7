/*
 * Groups the menu's MenuElem items into ten category lists, alongside a version counter, two flags
 * and a set of double values; it only holds data.
 */
using System.Collections.Generic;

namespace SharedObjects
{
    public class OggettoMenu
    {
        /// <summary>
        /// isCompostoAvailable starts true, while every other bool and double starts at the
        /// language default of false or 0.
        /// </summary>
        public bool isCompostoAvailable { get; set; } = true;
        public bool IS_STORE_REVISION { get; set; }
        public int versione { get; set; }
        /// <summary>
        /// The category lists are public fields rather than properties, so any code that reads or
        /// writes only properties will not see them.
        /// </summary>
        public List<MenuElem> listaSpeciali;
        public List<MenuElem> listaCarne;
        public List<MenuElem> listaFormaggio;
        public List<MenuElem> listaAggiunta;
        public List<MenuElem> listaContorno;
        public List<MenuElem> listaFritto;
        public List<MenuElem> listaBibita;
        public List<MenuElem> listaDolce;
        public List<MenuElem> listaSalsa;
        public List<MenuElem> listaOpzione;
        public double maggCombo { get; set; }
        public double maggAspPanino { get; set; }
        public double maggAspSalad { get; set; }
        public double maggAspFritto { get; set; }
        public double maggAspBibita { get; set; }
        public double maggAspDolce { get; set; }
        public double maggGFPanino { get; set; }
        public double maggAspKidz { get; set; }

        /// <summary>
        /// Creates all ten category lists empty, so callers can add to any category without a null
        /// check.
        /// </summary>
        public OggettoMenu()
        {
            versione = 0;
            listaSpeciali = new List<MenuElem>();
            listaCarne = new List<MenuElem>();
            listaFormaggio = new List<MenuElem>();
            listaFritto = new List<MenuElem>();
            listaBibita = new List<MenuElem>();
            listaDolce = new List<MenuElem>();
            listaOpzione = new List<MenuElem>();
            listaAggiunta = new List<MenuElem>();
            listaContorno = new List<MenuElem>();
            listaSalsa = new List<MenuElem>();
        }
    }
}
