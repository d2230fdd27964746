/*
 * Exposes a toolbar control and its owning plugin GUID to MEF; unlike the other exports it stays
 * discoverable, with settable properties.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Plugin
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;

    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Controls;

    [Export(typeof(IToolbarControl))]
    public class ToolbarPlugin : IToolbarControl
    {
        public Control Control { get; set; }

        public Guid PluginGuid { get; set; }
    }
}
