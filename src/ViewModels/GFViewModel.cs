/*
 * Backs a page whose title follows IsComposto, a flag the Shell navigation query sets under its
 * own name.
 */
using CommunityToolkit.Mvvm.Input;

namespace TalleRex.ViewModels
{
    [QueryProperty(nameof(IsComposto), nameof(IsComposto))]
    class GFViewModel : BaseViewModel
    {
        private bool _IsComposto;
        string _titolo = "IMMORTALE";
        public GFViewModel()
        {
        }

        public string Titolo
        {
            get { return _titolo; }
            set { SetProperty(ref _titolo, value); }
        }

        public bool IsComposto
        {
            get { return _IsComposto; }
            set
            {
                SetProperty(ref _IsComposto, value);
                // Each set, even with an unchanged value, reassigns Titolo from the flag, so the
                // title always matches it.
                if (value)
                    Titolo = "COMPONI IL TUO PANINO";
                else Titolo = "IMMORTALI";
            }
        }


    }
}
