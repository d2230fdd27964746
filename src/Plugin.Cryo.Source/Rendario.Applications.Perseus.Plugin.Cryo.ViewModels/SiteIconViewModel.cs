namespace Rendario.Applications.Perseus.Plugin.Cryo.ViewModels
{
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;

    /// <summary>
    /// A site's status icon: the site's parameters.
    /// </summary>
    public class SiteIconViewModel
    {
        public SiteIconViewModel(SiteParameters parameters)
        {
            this.Parameters = parameters;
        }

        public SiteParameters Parameters { get; }
    }
}
