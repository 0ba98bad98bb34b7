using Microsoft.Maui.Controls;
namespace TalleRex.Views;

public partial class FrittoPage : ContentPage
{
}
