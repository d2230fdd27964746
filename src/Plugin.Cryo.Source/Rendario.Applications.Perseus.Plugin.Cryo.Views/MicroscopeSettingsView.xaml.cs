/*
 * WPF UserControl code-behind. InitializeComponent in the constructor loads the content defined in
 * XAML.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class MicroscopeSettingsView : UserControl
    {
        public MicroscopeSettingsView()
        {
            this.InitializeComponent();
        }
    }
}
