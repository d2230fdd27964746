/*
 * WPF UserControl code-behind. Its constructor loads the control's XAML markup through
 * InitializeComponent.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class SiteIconControl : UserControl
    {
        public SiteIconControl()
        {
            this.InitializeComponent();
        }
    }
}
