namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using System;
    using Maps.Plugins.Interfaces.Services;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    /// <summary>
    /// Records a sample plane set on the stage: when, in which project and at which stage position.
    /// </summary>
    public class CryoSamplePlaneRecord
    {
        public CryoSamplePlaneRecord(IApplicationService applicationService, ISemManager semManager)
        {
            this.Time = DateTime.Now;
            this.ProjectName = applicationService.CurrentProject?.Name;
            this.StagePosition = semManager.Stage.Position;
        }

        public DateTime Time { get; }

        public string ProjectName { get; }

        public StagePosition StagePosition { get; }
    }
}
