/*
 * Keeps the order's lines and their total, copying every recomputed total into
 * Globali.qrCodeViewModel.
 */
using TalleRex.Models;
using System.Collections.ObjectModel;

namespace TalleRex.ViewModels
{
    class OrdineViewModel : BaseViewModel
    {
        public ObservableCollection<ElementoOrdine> ordine { get; set; }


        private double _totale;
        public double Totale
        {
            get { return _totale; }
            set { SetProperty(ref _totale, value); }
        }

        public OrdineViewModel()
        {
            ordine = new ObservableCollection<ElementoOrdine>();


        }

        /// <summary>
        /// Sums price times quantity per line, e.g. 2×3.5 plus 1×4 gives 11; edits to ordine don't
        /// trigger it.
        /// </summary>
        public void RicalcolaTotale()
        {
            Totale = 0;
            foreach (ElementoOrdine item in ordine)
            {
                Totale += item.Prezzo*item.Quantita;
            }
            Globali.qrCodeViewModel.Totale = Totale;
        }
        /// <summary>
        /// Recalculating after Clear zeroes Totale here and in the QR view model.
        /// </summary>
        public void resetOrdine()
        {
            ordine.Clear();
            RicalcolaTotale();
        }
    }

}
