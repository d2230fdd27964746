/*
 * WPF UserControl code-behind whose constructor builds the control's visual tree from its XAML
 * markup.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class LayerActionToolbarControl : UserControl
    {
        public LayerActionToolbarControl()
        {
            this.InitializeComponent();
        }
    }
}
