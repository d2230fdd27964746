/*
 * Wraps a toolbar control with its owning plugin id so the UI population service can add it to the
 * layer-action toolbar; CryoPlugin later binds it to the current site view model.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Plugin
{
    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Controls;
    using System;
    using System.Windows.Controls;

    public class LayerActionControlPlugin : ILayerActionToolbarControl
    {
        public LayerActionControlPlugin(Control layerActionToolbarControl, Guid pluginGuid)
        {
            this.PluginGuid = pluginGuid;
            this.Control = layerActionToolbarControl;
        }

        public Control Control
        {
            get;
            private set;
        }

        public Guid PluginGuid
        {
            get;
            private set;
        }
    }
}
