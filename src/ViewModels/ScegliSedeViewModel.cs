/*
 * Holds the list of locations to choose from; ObservableProperty generates a notifying ListaSedi
 * property from the listaSedi field.
 */
using TalleRex.Models;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace TalleRex.ViewModels
{
    internal partial class ScegliSedeViewModel : ObservableObject
    {

        [ObservableProperty]
        List<SedeZendaren> listaSedi;

        public ScegliSedeViewModel()
        {
            listaSedi = new List<SedeZendaren>();
        }


    }
}
