/*
 * Plain entry for the main menu, holding a name, an image and a link, with no change notification.
 */
using Microsoft.Maui.Controls;

namespace TalleRex.Models
{
    public class MainMenuItem
    {
        public string Nome { get; set; }
        public ImageSource Image { get; set; }
        public string Link { get; set; }
    }

}
