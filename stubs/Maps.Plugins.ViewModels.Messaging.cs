// Stand-in for the Maps host program's event aggregator. Not the host's code.
namespace Maps.Plugins.ViewModels.Messaging
{
    public interface IEventAggregator
    {
    }
}
