/*
 * Unit tests of the Cryo manager types and two view models, run on the in-memory stubs. They cover
 * change reporting in CryoSettings, the hand-set Enabled flag, which layers SiteManager serves,
 * copying the stage position into a site, and project settings that follow the current project.
 * Each test passes null for every service its path leaves untouched.
 */
namespace Cryo.Tests
{
    using System.Collections.Generic;
    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Services;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;
    using Rendario.Applications.Perseus.Plugin.Cryo.ViewModels;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;
    using Xunit;

    public class ManagerTests
    {
        [Fact]
        public void SettingsChangeIsNamedForWhatChangedAndOnlyWhenItChanges()
        {
            var settings = new CryoSettings();
            var changed = new List<string>();
            settings.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            settings.WatchedDirectory = "incoming";
            // Setting the same value again must raise no second event, so WatchedDirectory appears
            // only once in the list.
            settings.WatchedDirectory = "incoming";
            settings.WatchActive = true;

            Assert.Equal(new[] { "WatchedDirectory", "WatchActive" }, changed);
        }

        [Fact]
        public void SettingEnabledByHandStopsTheMicroscopeDecidingIt()
        {
            var settings = new CryoSettings();

            // The setter marks EnabledIsSet as well as Enabled. The dialog service may be null
            // because the constructor keeps only the settings.
            new MicroscopeSettingsViewModel(settings, null).Enabled = true;

            Assert.True(settings.Enabled);
            Assert.True(settings.EnabledIsSet);
        }

        [Fact]
        public void SiteManagerServesOnlyThisPluginsSites()
        {
            var siteManager = new SiteManager(null, null, null, null, null);

            Assert.True(siteManager.CanServe(new AnnotationLayer(PluginGuidHolder.Guid)));
            Assert.False(siteManager.CanServe(new AnnotationLayer(System.Guid.NewGuid())));
            // CanServe gives false for null because its null check comes before PluginGuid is
            // read.
            Assert.False(siteManager.CanServe(null));
        }

        [Fact]
        public void LamellaPositionIsSetFromTheStageAndTheChangeReported()
        {
            var sem = new SemManager();
            // A constructed position has IsEmpty false, unlike the default one, so the check below
            // that the lamella position is set can pass.
            sem.Stage.Position = new StagePosition(1, 2, 3, 90, 18);
            var parameters = new SiteParameters();
            var changed = new List<string>();
            parameters.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            var site = new SiteViewModel(null, parameters, null, null, sem, null, null, null, null, null, null);
            Assert.True(parameters.LamellaPosition.IsEmpty);

            site.SetLamellaPosition();
            parameters.TimelineItems.Add(new SiteTimelineFile(System.DateTime.Now, "site/image.tif"));

            // StagePosition is a struct, so equality compares every field: X through Tilt and the
            // set flag.
            Assert.Equal(sem.Stage.Position, parameters.LamellaPosition);
            Assert.False(parameters.LamellaPosition.IsEmpty);
            // The order is checked too: the lamella position change comes first, then the timeline
            // addition.
            Assert.Equal(new[] { "LamellaPosition", "TimelineItems" }, changed);
        }

        [Fact]
        public void ProjectSettingsFollowTheCurrentProject()
        {
            var application = new ApplicationService();
            var holder = new CryoProjectSettingsHolder(application, new ConfigurationProvider());
            Assert.Null(holder.ProjectSettings);

            var first = new Project("first");
            application.CurrentProject = first;
            var sem = new SemManager();
            // The record copies the name "first" from the current project and the stage's default,
            // empty position.
            holder.ProjectSettings.CryoSamplePlaneRecords.Add(new CryoSamplePlaneRecord(application, sem));
            application.CurrentProject = new Project("second");
            Assert.Empty(holder.ProjectSettings.CryoSamplePlaneRecords);

            application.CurrentProject = first;
            // Returning to the first project must bring back its one stored record, not a fresh
            // empty list.
            Assert.Equal("first", Assert.Single(holder.ProjectSettings.CryoSamplePlaneRecords).ProjectName);
            application.CurrentProject = null;
            Assert.Null(holder.ProjectSettings);
        }
    }
}
