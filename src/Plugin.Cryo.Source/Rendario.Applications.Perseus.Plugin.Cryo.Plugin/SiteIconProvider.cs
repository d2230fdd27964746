/*
 * Supplies a status icon for annotation layers that the site manager can serve, building a
 * SiteIconControl bound to a view model over that layer's cached site parameters. The plain layer
 * icon is left to the default annotation icon. The change event is declared but never raised, so
 * callers get no notice when an icon changes.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Plugin
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;

    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;
    using Rendario.Applications.Perseus.Plugin.Cryo.Views;
    using Rendario.Applications.Perseus.Plugin.Cryo.ViewModels;

    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Controls;
    using Maps.Plugins.Services.Layers.DataCache;

    /// <summary>
    /// Not found by catalog scan, so it has to be constructed in code with its manager and
    /// parameter cache.
    /// </summary>
    [Export(typeof(ILayerIconProvider))]
    [PartNotDiscoverable]
    public class SiteIconProvider : ILayerIconProvider
    {
        private readonly ILayerDataCache<SiteParameters> siteParametersCache;
        private readonly SiteManager siteManager;

        public SiteIconProvider(SiteManager siteManager, ILayerDataCache<SiteParameters> siteParametersCache)
        {
            this.siteParametersCache = siteParametersCache;
            this.siteManager = siteManager;
        }

#pragma warning disable 67 // The interface currently does not expose an event when the icon changes, thus we never raise it.
        /// <summary>
        /// The interface does not define when the icon may change
        /// Thus we never raise this event
        /// </summary>
        public event EventHandler<LayerEventArgs> StatusIconChanged;
#pragma warning restore 67

        public Control GetIconControl(ILayer layer)
        {
            // Null means we have no special icon, proper annotation icon is shown
            return null;
        }

        public Control GetStatusIconControl(ILayer layer)
        {
            var annotationLayer = layer as IAnnotationLayer;

            // Layers that are not annotation layers, and those the manager rejects, get null,
            // meaning no status icon.
            if (annotationLayer == null || !this.siteManager.CanServe(annotationLayer))
            {
                return null;
            }            

            // Parameters come from the shared cache and are created on the first request for a
            // layer; a new control and view model are built on every call.
            var parameters = this.siteParametersCache.GetOrCreateParameters(layer);

            return new SiteIconControl { DataContext = new SiteIconViewModel(parameters) };
        }
    }
}
