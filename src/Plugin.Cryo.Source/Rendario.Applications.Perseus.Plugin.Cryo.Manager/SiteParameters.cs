/*
 * Holds a site's lamella position and timeline, reporting both through PropertyChanged: the
 * position through SetProperty, and any add, remove, replace or reset of TimelineItems through the
 * handler attached in the constructor.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using System.Collections.ObjectModel;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    /// <summary>
    /// What the plug-in keeps of a site (an annotation layer).
    /// </summary>
    public class SiteParameters : ObservableObject
    {
        private StagePosition lamellaPosition;

        public SiteParameters()
        {
            this.TimelineItems.CollectionChanged += (sender, e) => this.OnPropertyChanged(nameof(this.TimelineItems));
        }

        public StagePosition LamellaPosition
        {
            get { return this.lamellaPosition; }
            set { this.SetProperty(ref this.lamellaPosition, value); }
        }

        /// <summary>
        /// Get-only, so the constructor's handler stays attached to the one collection.
        /// </summary>
        public ObservableCollection<SiteTimelineFile> TimelineItems { get; } = new ObservableCollection<SiteTimelineFile>();
    }
}
