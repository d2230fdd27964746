/*
 * Wraps a supplied edit control with its header, owning plugin GUID and requested UI position, and
 * offers it only for annotation layers whose plugin GUID matches its own.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Plugin
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;

    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Controls;

    /// <summary>
    /// PartNotDiscoverable keeps MEF catalogs from discovering this part, so instances come from
    /// the constructor rather than catalog scanning.
    /// </summary>
    [Export(typeof(IAnnotationLayerEditControl))]
    [PartNotDiscoverable]
    public class SiteControlPlugin : IAnnotationLayerEditControl
    {
        public SiteControlPlugin(string header, Control control, Guid pluginGuid, int requestedPosition)
        {
            this.Header = header;
            this.Control = control;
            this.PluginGuid = pluginGuid;
            this.RequestedPositionInUi = requestedPosition;
        }

        /// <summary>
        /// Serves by GUID equality alone; a null layer throws when its GUID is read.
        /// </summary>
        public bool CanServe(IAnnotationLayer layer)
        {
            return layer.PluginGuid == this.PluginGuid;
        }

        public Guid PluginGuid { get; private set; }

        public Control Control { get; private set; }

        public string Header { get; private set; }

        public int RequestedPositionInUi { get; private set; }
    }
}
