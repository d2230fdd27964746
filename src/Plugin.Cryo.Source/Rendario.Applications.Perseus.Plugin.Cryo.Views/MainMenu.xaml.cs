/*
 * WPF MenuItem code-behind. The constructor loads whatever its XAML markup defines.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class MainMenu : MenuItem
    {
        public MainMenu()
        {
            this.InitializeComponent();
        }
    }
}
