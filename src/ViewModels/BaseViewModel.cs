/*
 * Gives deriving view models ObservableObject's change notification and three read-only ints, each
 * read on every get from a static field of Globali.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace TalleRex.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        public int AltezzaTop
        {
            get => Globali.altezzaTop;
        }
        public int LarghezzaTop
        {
            get => Globali.larghezzaTop;
        }
        public int LarghezzaMenu
        {
            get => Globali.larghezzaMenu;
        }
    }
}
