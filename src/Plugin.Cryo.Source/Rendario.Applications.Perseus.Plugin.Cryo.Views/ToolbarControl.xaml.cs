/*
 * WPF UserControl code-behind. The constructor calls InitializeComponent to load its XAML markup.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class ToolbarControl : UserControl
    {
        public ToolbarControl()
        {
            this.InitializeComponent();
        }
    }
}
