// Stand-in for the Maps host program's licensing. Its licence service refuses every option. Not the host's code.
namespace Maps.Licensing.Interfaces
{
    public enum LicenseOptionName
    {
        FullCryoTemPrep
    }

    public interface ILicense
    {
        bool IsActivated { get; }
    }

    public interface ILicenseService
    {
        ILicense GetLicense(LicenseOptionName option);
    }

    /// <summary>
    /// Refuses every licence option: no licence is activated here.
    /// </summary>
    public class LicenseService : ILicenseService
    {
        public ILicense GetLicense(LicenseOptionName option) => new RefusedLicense();

        private class RefusedLicense : ILicense
        {
            public bool IsActivated => false;
        }
    }
}
