namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    /// <summary>
    /// The plug-in's settings, stored through the host's configuration provider.
    /// </summary>
    public class CryoSettings : ObservableObject
    {
        private bool enabled;
        private bool enabledIsSet;
        private bool watchActive;
        private string watchedDirectory;
        private bool automaticImport;

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.SetProperty(ref this.enabled, value); }
        }

        /// <summary>
        /// Gets or sets whether the user has set Enabled by hand, so that the microscope no longer decides it.
        /// </summary>
        public bool EnabledIsSet
        {
            get { return this.enabledIsSet; }
            set { this.SetProperty(ref this.enabledIsSet, value); }
        }

        public bool WatchActive
        {
            get { return this.watchActive; }
            set { this.SetProperty(ref this.watchActive, value); }
        }

        public string WatchedDirectory
        {
            get { return this.watchedDirectory; }
            set { this.SetProperty(ref this.watchedDirectory, value); }
        }

        /// <summary>
        /// Gets or sets whether new files of the watched directory are imported without asking.
        /// </summary>
        public bool AutomaticImport
        {
            get { return this.automaticImport; }
            set { this.SetProperty(ref this.automaticImport, value); }
        }
    }
}
