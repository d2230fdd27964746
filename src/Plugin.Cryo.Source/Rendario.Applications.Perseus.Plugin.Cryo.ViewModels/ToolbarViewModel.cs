/*
 * A view model built from the event aggregator, licence service, Cryo settings and an
 * offline-viewer flag. It has no other members.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.ViewModels
{
    using Maps.Licensing.Interfaces;
    using Maps.Plugins.ViewModels.Messaging;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;

    public class ToolbarViewModel
    {
        public ToolbarViewModel(IEventAggregator eventAggregator, ILicenseService licenseService, CryoSettings cryoSettings, bool isOfflineViewer)
        {
        }
    }
}
