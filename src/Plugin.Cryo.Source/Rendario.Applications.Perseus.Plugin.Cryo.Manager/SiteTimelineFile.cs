namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using System;

    /// <summary>
    /// A file imported into a site's timeline.
    /// </summary>
    public class SiteTimelineFile
    {
        public SiteTimelineFile(DateTime time, string path)
        {
            this.Time = time;
            this.Path = path;
        }

        public DateTime Time { get; }

        public string Path { get; }
    }
}
