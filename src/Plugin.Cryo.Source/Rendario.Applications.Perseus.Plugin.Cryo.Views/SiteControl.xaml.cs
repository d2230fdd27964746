/*
 * Forwards the lamella button's click to the SiteViewModel in DataContext; any other DataContext,
 * or none, leaves the click without effect.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Rendario.Applications.Perseus.Plugin.Cryo.ViewModels;

    public partial class SiteControl : UserControl
    {
        public SiteControl()
        {
            this.InitializeComponent();
        }

        private void SetLamellaPosition_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SiteViewModel)?.SetLamellaPosition();
        }
    }
}
