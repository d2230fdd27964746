/*
 * Backs the selected site's editing control: it keeps the site's parameters and the SEM manager,
 * shows or hides three editing parts through flags that raise PropertyChanged, and copies the
 * stage position into the parameters on request, which then raise their own change event.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.ViewModels
{
    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Services;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    /// <summary>
    /// The selected site: its lamella position and timeline, and which of its editing parts are shown.
    /// </summary>
    public class SiteViewModel : ObservableObject
    {
        private readonly ISemManager semManager;
        /// <summary>
        /// All three parts start visible until a flag is set false.
        /// </summary>
        private bool eucentricPositionVisible = true;
        private bool lamellaPositionVisible = true;
        private bool statusChangesVisible = true;

        /// <summary>
        /// Only the parameters and the SEM manager are kept.
        /// </summary>
        public SiteViewModel(IAnnotationLayer layer, SiteParameters parameters, CryoProjectSettingsHolder projectSettingsHolder, CryoSettings cryoSettings, ISemManager semManager, IApplicationService applicationService, ISystemLockService systemLockService, IDataStorageService dataStorageService, IDispatcherService dispatcherService, IServiceLocator serviceLocator, IPluginDescriptor plugin)
        {
            this.Parameters = parameters;
            this.semManager = semManager;
        }

        public SiteParameters Parameters { get; }

        public bool EucentricPositionVisible
        {
            get { return this.eucentricPositionVisible; }
            set { this.SetProperty(ref this.eucentricPositionVisible, value); }
        }

        public bool LamellaPositionVisible
        {
            get { return this.lamellaPositionVisible; }
            set { this.SetProperty(ref this.lamellaPositionVisible, value); }
        }

        public bool StatusChangesVisible
        {
            get { return this.statusChangesVisible; }
            set { this.SetProperty(ref this.statusChangesVisible, value); }
        }

        /// <summary>
        /// Sets the site's lamella position to the stage's current position.
        /// </summary>
        public void SetLamellaPosition()
        {
            // With no SEM manager the call leaves the position unchanged.
            if (this.semManager != null)
            {
                // Read at call time; PropertyChanged fires only if the new position differs by
                // StagePosition's equality.
                this.Parameters.LamellaPosition = this.semManager.Stage.Position;
            }
        }
    }
}
