/*
 * WPF UserControl code-behind whose constructor loads the elements defined in XAML before the
 * control is used.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows.Controls;

    public partial class TimelineControl : UserControl
    {
        public TimelineControl()
        {
            this.InitializeComponent();
        }
    }
}
