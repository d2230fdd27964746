namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Services;
    using Maps.Plugins.Services.Layers.DataCache;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    /// <summary>
    /// Manages the plug-in's lamella sites.
    /// </summary>
    public class SiteManager
    {
        public SiteManager(IApplicationService applicationService, ILayersManagerService layersManagerService, ILayerDataCache<SiteParameters> siteParametersCache, ISemManager semManager, CryoProjectSettingsHolder projectSettingsHolder)
        {
        }

        /// <summary>
        /// Tells whether the layer is a site of this plug-in.
        /// </summary>
        public bool CanServe(IAnnotationLayer layer)
        {
            return (layer != null) && (layer.PluginGuid == PluginGuidHolder.Guid);
        }
    }
}
