namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using System;

    /// <summary>
    /// Holds the Guid of the Cryo plug-in, which owns its sites and settings.
    /// </summary>
    public static class PluginGuidHolder
    {
        public static readonly Guid Guid = new Guid("{6C1E2F4A-3B7D-4E59-9A8C-2F0D5B7E1A93}");
    }
}
