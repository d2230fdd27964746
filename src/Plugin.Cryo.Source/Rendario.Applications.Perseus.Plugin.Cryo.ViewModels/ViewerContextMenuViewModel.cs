/*
 * A view model whose constructor takes ten services. Among them are the host's application,
 * selection, dispatcher and system-lock services, the SEM manager, and the plug-in's SiteManager,
 * CryoSettings and CryoProjectSettingsHolder. It declares no other members.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.ViewModels
{
    using Maps.Plugins.Interfaces.Services;
    using Maps.Plugins.Interfaces.Services.DialogService;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    public class ViewerContextMenuViewModel
    {
        public ViewerContextMenuViewModel(IApplicationService applicationService, SiteManager siteManager, CryoSettings cryoSettings, ILayersManagerService layersManagerService, ISelectionService selectionService, IDialogService dialogService, ISystemLockService systemLockService, IDispatcherService dispatcherService, ISemManager semManager, CryoProjectSettingsHolder projectSettingsHolder)
        {
        }
    }
}
