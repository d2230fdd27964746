/*
 * A view model built from the Cryo settings, the SEM manager and the host dialog service. It
 * declares no other members.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.ViewModels
{
    using Maps.Plugins.Interfaces.Services.DialogService;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    public class MainMenuViewModel
    {
        public MainMenuViewModel(CryoSettings cryoSettings, ISemManager semManager, IDialogService dialogService)
        {
        }
    }
}
