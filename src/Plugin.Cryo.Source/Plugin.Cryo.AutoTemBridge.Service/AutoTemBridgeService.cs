/*
 * Exposes Connect and Disconnect over WCF and turns each call into a ClientConnected or
 * ClientDisconnected event carrying the caller's client name. Because the service is a single
 * instance, handlers attached to that one object receive the calls of every client.
 */
namespace Plugin.Cryo.AutoTemBridge.Service
{
    using System;
    using System.ServiceModel;
    using Maps.Common.Services.Metadata.Interfaces;
    using Maps.Plugins.Interfaces.Services;
    using Maps.Plugins.Services.Layers.DataCache;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    /// <summary>
    /// The bridge that AutoTEM connects to; one instance serves every client.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AutoTemBridgeService : IAutoTemBridgeService
    {
        /// <summary>
        /// None of the arguments is stored, so the events are the service's only state.
        /// </summary>
        public AutoTemBridgeService(ISemManager semManager, IProjectManagerService projectManagerService, ILayersManagerService layersManagerService, IImageDataService imageDataService, IViewerService viewerService, IConfigurationProvider configurationProvider, SiteManager siteManager, ILayerDataCache<SiteParameters> siteParametersCache, CryoProjectSettingsHolder projectSettingsHolder, IMetadataService metadataService)
        {
        }

        public event EventHandler<ClientEventArgs> ClientConnected;

        public event EventHandler<ClientEventArgs> ClientDisconnected;

        public void Connect(string clientName)
        {
            // With no subscriber the null-conditional call does nothing and the client's call
            // still returns normally.
            this.ClientConnected?.Invoke(this, new ClientEventArgs(clientName));
        }

        public void Disconnect(string clientName)
        {
            this.ClientDisconnected?.Invoke(this, new ClientEventArgs(clientName));
        }
    }
}
