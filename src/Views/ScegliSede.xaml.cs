/*
 * Lets the user pick a location and loads that location's menu before entering the main shell.
 * Choosing an item downloads an XML menu from a per-location URL, deserializes it into the shared
 * Globali state and removes blank entries. DownloadMenuFile reports the outcome as 0 (usable), 1
 * (download or parsing failed) or 2 (the app must be updated). Only a 0 records the chosen
 * location, extends the image base URL with its id and swaps the main page for AppShell.
 */
using System.Xml.Serialization;
using TalleRex.Models;
using SharedObjects;

namespace TalleRex.Views;

public partial class ScegliSede : ContentPage
{
	public ScegliSede()
	{
        // The shared view model is assigned before the XAML is loaded.
        BindingContext = Globali._scegliSedeViewModel;
		InitializeComponent();
	}

    private async void OnSedeSelected(object sender, SelectionChangedEventArgs e)
    {
        var cv = ((CollectionView)sender);
        // Clearing the selection at the end raises this handler again with no item, so that call
        // stops here.
        if (cv.SelectedItem == null)
        {
            return;
        }

        int idsede = ((SedeZendaren)cv.SelectedItem).id;
        // For id 7 the URL is Globali.folderMenu followed by "menugino7.xml".
        int rt = await DownloadMenuFile(Globali.folderMenu + "menugino" + idsede.ToString() + ".xml");

        if (rt == 0)
        {
            Globali.sedeScelta = idsede;
            Globali.sitoImmagini = Globali.sitoImmagini + idsede.ToString() + "/";
            Application.Current.MainPage = new AppShell();
        }

        if (rt == 2)
        {
            Globali._splascreenVM.Msg = "Devi aggiornare l'app";
        }

        // With a 1, only this reset happens, so the same item can be tapped again to retry.
        cv.SelectedItem = null;
    }

    public async Task<int> DownloadMenuFile(string url)
    {
        string response = "";

        try
        {
            using (var httpClient = new HttpClient())
            {
                // No-cache asks that the request not be answered from a stale cached copy of the
                // menu.
                httpClient.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };
                response = await httpClient.GetStringAsync(url);
            }

            XmlSerializer serializer = new XmlSerializer(typeof(OggettoMenu));
            using (TextReader reader = new StringReader(response))
            {
	            // Globali.oggettoMenu is replaced before the version checks, so this happens even
	            // when 2 is returned.
	            Globali.oggettoMenu = (OggettoMenu)serializer.Deserialize(reader);
                RipulisciMenu();

            // The store-revision flag returns 0 before any version comparison.
            if(Globali.oggettoMenu.IS_STORE_REVISION)
            {
                    return 0;
            }

			//Versione 0 se non va a buon fine la lettura
			if (Globali.oggettoMenu.versione == 0)
            {
                return 0;
            }

            //La versione sul server è rilevante
            if (Globali.oggettoMenu.versione > Globali.VERSIONE)
            {
                // For example, a server versione of 5 with a VERSIONE of 4 gives 2.
                return 2;
            }


            return 0;

            }
        }
        catch (Exception)
        {
            // Network, XML and cleanup errors all become 1.
            return 1;
        }
    }


    public static void RipulisciMenu()
    {

	    // Entries whose nome or nomeApp is empty or only whitespace are removed.
	    Globali.oggettoMenu.listaCarne.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    Globali.oggettoMenu.listaSpeciali.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    Globali.oggettoMenu.listaBibita.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    Globali.oggettoMenu.listaDolce.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    Globali.oggettoMenu.listaAggiunta.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    Globali.oggettoMenu.listaSalsa.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    Globali.oggettoMenu.listaFormaggio.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    Globali.oggettoMenu.listaFritto.RemoveAll(x => x.nome.Trim().Length == 0 || x.nomeApp.Trim().Length == 0);
	    // Options are filtered on nome alone, because their nomeApp is then overwritten with nome.
	    Globali.oggettoMenu.listaOpzione.RemoveAll(x => x.nome.Trim().Length == 0 );
            


        foreach (var f in Globali.oggettoMenu.listaAggiunta)
        {
            f.prezzoMenu = f.prezzo;
        }

        foreach (var f in Globali.oggettoMenu.listaSalsa)
        {
            f.prezzoMenu = f.prezzo;
        }

        foreach (var f in Globali.oggettoMenu.listaFormaggio)
        {
            f.prezzoMenu = f.prezzo;
        }

        foreach (var f in Globali.oggettoMenu.listaOpzione)
        {
            
            f.prezzoMenu = f.prezzo;
            f.nomeApp=f.nome;
        }
    }

}
