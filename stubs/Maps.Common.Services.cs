// Stand-in for the Maps host program's static service access. Not the host's code.
namespace Maps.Common.Services
{
    using Maps.Plugins.Interfaces;

    public static class MapsServices
    {
        /// <summary>
        /// Gets or sets the services that the host hands out.
        /// </summary>
        public static IServiceLocator Locator { get; set; }

        public static T GetService<T>() where T : class => Locator?.GetService<T>();
    }
}
