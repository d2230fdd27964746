/*
 * Keeps ProjectSettings in step with the application's current project: it loads once at
 * construction and again on each CurrentProjectChanged. A project with no stored settings gets a
 * new empty set, stored at once under its Guid.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using Maps.Plugins.Interfaces.Services;

    /// <summary>
    /// Holds the current project's settings, stored through the configuration provider under the project's Guid.
    /// </summary>
    public class CryoProjectSettingsHolder
    {
        private readonly IApplicationService applicationService;
        private readonly IConfigurationProvider configurationProvider;

        public CryoProjectSettingsHolder(IApplicationService applicationService, IConfigurationProvider configurationProvider)
        {
            this.applicationService = applicationService;
            this.configurationProvider = configurationProvider;
            // Subscribed before the first Load, so a project change cannot fall between the two;
            // the handler also keeps this holder referenced by the application service.
            this.applicationService.CurrentProjectChanged += (sender, e) => this.Load();
            this.Load();
        }

        /// <summary>
        /// Gets the current project's settings; none without a project.
        /// </summary>
        public CryoProjectSettings ProjectSettings { get; private set; }

        private void Load()
        {
            var project = this.applicationService.CurrentProject;
            if (project == null)
            {
                // Without a project the settings are cleared rather than left from the previous
                // project.
                this.ProjectSettings = null;
                return;
            }

            this.ProjectSettings = this.configurationProvider.GetSettings<CryoProjectSettings>(project.Guid);
            if (this.ProjectSettings == null)
            {
                // Created and stored right away, so ProjectSettings is never null while a project
                // is open.
                this.ProjectSettings = new CryoProjectSettings();
                this.configurationProvider.StoreSettings(project.Guid, this.ProjectSettings);
            }
        }
    }
}
