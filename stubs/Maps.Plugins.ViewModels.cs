// Stand-in for the Maps host program's settings-tab wrapper. Not the host's code.
namespace Maps.Plugins.ViewModels
{
    using System;
    using System.Windows.Controls;
    using Maps.Plugins.Interfaces.Controls;
    using Maps.Plugins.ViewModels.Interfaces;

    public class SettingsTabControlPlugin : IPluginControl
    {
        public SettingsTabControlPlugin(Control view, Guid pluginGuid, string header, ISettingsViewModel viewModel)
        {
            this.Control = view;
            this.PluginGuid = pluginGuid;
            this.Header = header;
            this.ViewModel = viewModel;
        }

        public Control Control { get; }

        public Guid PluginGuid { get; }

        public string Header { get; }

        public ISettingsViewModel ViewModel { get; }
    }
}
