namespace Rendario.Applications.Perseus.Plugin.Cryo.ViewModels
{
    using Maps.Plugins.Interfaces.Services.DialogService;
    using Maps.Plugins.ViewModels.Interfaces;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;

    /// <summary>
    /// The "Cryo" settings tab: the CryoSettings to edit.
    /// </summary>
    public class MicroscopeSettingsViewModel : ISettingsViewModel
    {
        public MicroscopeSettingsViewModel(CryoSettings settings, IDialogService dialogService)
        {
            this.Settings = settings;
        }

        public CryoSettings Settings { get; }

        /// <summary>
        /// Gets or sets Enabled by hand, so that the microscope no longer decides it.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.Settings.Enabled;
            }

            set
            {
                this.Settings.EnabledIsSet = true;
                this.Settings.Enabled = value;
            }
        }
    }
}
