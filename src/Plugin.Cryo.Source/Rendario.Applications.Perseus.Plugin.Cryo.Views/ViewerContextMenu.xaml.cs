/*
 * WPF MenuItem code-behind. Its constructor loads the menu item's content from XAML markup.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class ViewerContextMenu : MenuItem
    {
        public ViewerContextMenu()
        {
            this.InitializeComponent();
        }
    }
}
