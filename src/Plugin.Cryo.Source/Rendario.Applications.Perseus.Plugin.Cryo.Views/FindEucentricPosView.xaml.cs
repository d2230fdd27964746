/*
 * WPF UserControl code-behind. The constructor loads its content from the XAML markup.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class FindEucentricPosView : UserControl
    {
        public FindEucentricPosView()
        {
            this.InitializeComponent();
        }
    }
}
