/*
 * Holds the app's shared state in static fields: view models, the location list, cached images,
 * remote paths built from one base address, and layout sizes. AddElemToOrdine merges items into
 * the order held by ordineViewModel and recalculates its total. OrdineToQrString later reads that
 * same order list to build a compact QR text, prefixed by the chosen location. urlToImage
 * downloads bytes over HTTP into an image control, and CreaFileSediMenu writes a two-entry
 * location list as JSON to a local file.
 */
namespace TalleRex
{
    using TalleRex.Models;
    using TalleRex.ViewModels;
    using SharedObjects;
    using System.Text.Json;

    using System.Xml.Serialization;

    internal class Globali
    {
        public static int VERSIONE = 2;
        public static List<SedeZendaren> listaSedi = new List<SedeZendaren>();
        public static Dictionary<string, Microsoft.Maui.Controls.Image> dictImmagini = new Dictionary<string, Microsoft.Maui.Controls.Image>();

        public static OrdineViewModel ordineViewModel =new OrdineViewModel();
        public static QrCodeViewModel qrCodeViewModel = new QrCodeViewModel();
        public static SplashScreenViewModel? _splascreenVM =  null;
        public static ScegliSedeViewModel _scegliSedeViewModel = new ScegliSedeViewModel();
        /// <summary>
        /// The base address comes from the TALLEREX_APP_DATA environment variable when set,
        /// otherwise from the fixed URL; the paths below are concatenated once at static
        /// initialization, so later changes to appData do not update them.
        /// </summary>
        public static string appData = Environment.GetEnvironmentVariable("TALLEREX_APP_DATA") ?? "https://www.burger-app.example/app_data/";
        public static string sitoImmagini= appData + "immaginiZENDAREN/";
        public static string sedipath = appData + "listasedi.json";
        public static string folderMenu = appData;
        /// <summary>
        /// Stays -1 until a location is chosen, and is written as is after "ST" in the QR string.
        /// </summary>
        public static int sedeScelta = -1;
        public static string Menupath = appData + "menugino.xml";
        public static OggettoMenu oggettoMenu;
        public static AppShell? _appShell;
        public static int HEIGHT_DISPLAY = 0;
        public static int WIDTH_DISPLAY = 0;
        public static int altezzaTop = 0;
        public static int larghezzaTop = 0;
        public static int larghezzaImmagineLista = 0;
        public static int larghezzaMenu = 0;
        public static int larghezzaTastoAggiungi = 0;
        public static int dimQrCode=0;
        /// <summary>
        /// Serializes two hard-coded SedeZendaren entries with System.Text.Json and overwrites the
        /// file at the fixed local path.
        /// </summary>
        public static void CreaFileSediMenu()
        {
            List<SedeZendaren> lsd = new List<SedeZendaren>();
            SedeZendaren sd1 = new SedeZendaren();
            sd1.id = 1;
            sd1.menuFile = "menugino1";
            sd1.sede = "San Vitaliano";
            SedeZendaren sd2 = new SedeZendaren();
            sd2.id = 2;
            sd2.menuFile = "menugino2";
            sd2.sede = "angri";
            lsd.Add(sd1);
            lsd.Add(sd2);
            string p = "C:\\PROGETTI\\TalleRex\\listasedi.json";
            string json1 = JsonSerializer.Serialize(lsd);

            File.WriteAllText(p, json1);
        }
        public static void AddElemToOrdine(ElementoOrdine ord) {
            // A line counts as the same item only when Categoria, Id and isGf all match.
            var ePrec = ordineViewModel.ordine.FirstOrDefault(x => x.Categoria == ord.Categoria && x.Id==ord.Id && x.isGf==ord.isGf);
            if (ePrec == null)
            {
                ordineViewModel.ordine.Add(ord);
                // Each SALSA component of a composed item becomes its own order line and is then
                // removed from Componenti; the Where query is lazy, so the foreach must run before
                // RemoveAll or it would find no sauces.
                if (ord.Categoria=="Composto")
                {
                    var salse = ord.Componenti.Where(x=>x.Categoria=="SALSA");
                    foreach (var salsa in salse) { 
                        ordineViewModel.ordine.Add(salsa);
                    }
                    ord.Componenti.RemoveAll(x => x.Categoria == "SALSA");
                    
                }
            }
            else { 
                // A composed item is never merged, even when a line matches; it is added as a new
                // line with its sauces split out. Other matches only add quantities, e.g. existing
                // 2 plus new 1 gives 3.
                if(ord.Categoria == "Composto")
                {
                    ordineViewModel.ordine.Add(ord);
                    var salse = ord.Componenti.Where(x => x.Categoria == "SALSA");
                    foreach (var salsa in salse)
                    {
                        ordineViewModel.ordine.Add(salsa);
                    }
                    ord.Componenti.RemoveAll(x => x.Categoria == "SALSA");

                }
                else
                    ePrec.Quantita += ord.Quantita;
            }
            // Runs on every path, so the total reflects the new or updated lines.
            ordineViewModel.RicalcolaTotale();
        }
        /// <summary>
        /// Returns null if the download throws for any reason; a successful download with zero
        /// bytes returns an Image with no Source. The stream factory opens a new MemoryStream over
        /// the same bytes each time the source is read.
        /// </summary>
        public static async Task<Microsoft.Maui.Controls.Image?> urlToImage(string url)
        {
            Microsoft.Maui.Controls.Image imgUserImage = new Microsoft.Maui.Controls.Image();
            
            try
            {
                byte[] imageBytes;
                using (HttpClient httpClient = new HttpClient())
                {
                    imageBytes = await httpClient.GetByteArrayAsync(url);

                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imgUserImage.Source = Microsoft.Maui.Controls.ImageSource.FromStream(() => new MemoryStream(imageBytes));
                    }
                }
            }

            catch (Exception ex)
            {
                // Gestisci eccezioni (es. URL non valido o problemi di rete)
                return null;
            }
            return imgUserImage;
        }
        public static string OrdineToQrString() {
            // "NO" marks an empty result: if no loop appends anything, exactly "NO" is returned.
            string stringaQr= "NO";
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.COMPOSTO))
            {
                // First throws if a composed item has no CARNE component.
                var carneInComposto = o.Componenti.First(x=>x.Tipo==tipoItem.CARNE);
                
                // Block is XC_, item id, meat id, quantity, then one tagged entry per component,
                // closed by CX; CARNE, FRITTO, BIBITA and unlisted types add nothing.
                stringaQr += "XC_"+o.Id+"_"+ carneInComposto.Id+"_"+ o.Quantita+"_";
                foreach (var c in o.Componenti)
                {
                    switch (c.Tipo)
                    {
                       
                        case tipoItem.CONTORNO:
                            stringaQr += "C_"+c.Id+"_";
                            break;
                        case tipoItem.FORMAGGIO:
                            stringaQr += "F_" + c.Id + "_";
                            break;
                        case tipoItem.AGGIUNTA:
                            stringaQr += "A_" + c.Id + "_";
                            break;
                        case tipoItem.SALSA:
                            stringaQr += "S_" + c.Id + "_";
                            break;
                        case tipoItem.OPZIONE:
                            stringaQr += "O_" + c.Id + "_";
                            break;
                        case tipoItem.FRITTO:
                            break;
                        case tipoItem.BIBITA:
                            break;
                     

                    }

                }
                stringaQr += "CX";

            }
            // Encoded as XP_id_quantity_, then every component as O_id_ whatever its type, closed
            // by PX.
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.IMMORTALE))
            {

                stringaQr += "XP_" + o.Id + "_" + o.Quantita + "_";
                foreach (var c in o.Componenti)
                {
                    
                            stringaQr += "O_" + c.Id + "_";
                            
                        
                  

                }
                stringaQr += "PX";

            }
            // The remaining types each emit a closed block X<letter>_id_quantity_<letter>X; types
            // not listed in any loop are left out.
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.BIBITA))
            {

                stringaQr += "XB_" + o.Id + "_"+o.Quantita +"_BX" ;
                

            }
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.FRITTO))
            {

                stringaQr += "XF_" + o.Id + "_" + o.Quantita + "_FX";


            }
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.SALSA))
            {

                stringaQr += "XS_" + o.Id + "_" + o.Quantita + "_SX";


            }
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.SALAD))
            {

                stringaQr += "XI_" + o.Id + "_" + o.Quantita + "_IX";


            }
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.KIDS))
            {

                stringaQr += "XK_" + o.Id + "_" + o.Quantita + "_KX";


            }
            foreach (var o in ordineViewModel.ordine.Where(x => x.Tipo == tipoItem.DOLCE))
            {

                stringaQr += "XD_" + o.Id + "_" + o.Quantita + "_DX";


            }
            // Removes every "NO" in the text, not only the prefix, then wraps it. Example:
            // location 1, a composed item Id 3 with meat Id 7, quantity 2 and a CONTORNO Id 5,
            // plus drink Id 4 quantity 1, gives ST1__XC_3_7_2_C_5_CXXB_4_1_BX__END.
            if(stringaQr!="NO")
                stringaQr = "ST" + Globali.sedeScelta + "__" + stringaQr.Replace("NO", "")+"__END";
            return stringaQr;
        }
    }
}
