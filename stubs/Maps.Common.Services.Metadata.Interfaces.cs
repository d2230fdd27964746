// Stand-in for the Maps host program's metadata service. Not the host's code.
namespace Maps.Common.Services.Metadata.Interfaces
{
    public interface IMetadataService
    {
    }
}
