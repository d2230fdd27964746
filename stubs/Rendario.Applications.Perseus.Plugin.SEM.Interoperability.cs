// Stand-in for the Maps host program's SEM plug-in and the microscope, with a SEM manager whose stage keeps a
// position. Not the host's code and no device.
namespace Rendario.Applications.Perseus.Plugin.SEM.Interoperability
{
    using System;

    public interface ISemManager
    {
        IStage Stage { get; }
    }

    public interface IStage
    {
        event EventHandler<SamplePlaneChangedEventArgs> SamplePlaneChanged;

        StagePosition Position { get; }

        void SetSamplePlane();
    }

    public interface IMicroscopeManager
    {
        bool IsConnected { get; }

        string MicroscopeModel { get; }

        string CurrentMode { get; }
    }

    public class SamplePlaneChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A stage position; the default one is empty.
    /// </summary>
    public struct StagePosition
    {
        private readonly bool isSet;

        public StagePosition(double x, double y, double z, double rotation, double tilt)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.Rotation = rotation;
            this.Tilt = tilt;
            this.isSet = true;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public double Rotation { get; }

        public double Tilt { get; }

        public bool IsEmpty => !this.isSet;

        public override string ToString() => this.IsEmpty ? "not set" : $"X {this.X}, Y {this.Y}, Z {this.Z}, R {this.Rotation}, T {this.Tilt}";
    }

    public class Stage : IStage
    {
        public event EventHandler<SamplePlaneChangedEventArgs> SamplePlaneChanged;

        public StagePosition Position { get; set; }

        public void SetSamplePlane()
        {
            this.SamplePlaneChanged?.Invoke(this, new SamplePlaneChangedEventArgs());
        }
    }

    public class SemManager : ISemManager, IMicroscopeManager
    {
        public Stage Stage { get; } = new Stage();

        IStage ISemManager.Stage => this.Stage;

        public bool IsConnected { get; set; }

        public string MicroscopeModel { get; set; }

        public string CurrentMode { get; set; }
    }
}
