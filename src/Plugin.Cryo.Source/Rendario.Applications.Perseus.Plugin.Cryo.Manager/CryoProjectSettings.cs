namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using System.Collections.Generic;

    /// <summary>
    /// What the plug-in keeps for a project.
    /// </summary>
    public class CryoProjectSettings
    {
        public List<CryoSamplePlaneRecord> CryoSamplePlaneRecords { get; } = new List<CryoSamplePlaneRecord>();
    }
}
