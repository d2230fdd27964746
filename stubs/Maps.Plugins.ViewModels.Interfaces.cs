// Stand-in for the Maps host program: what a settings tab's view model is to the host. Not the host's code.
namespace Maps.Plugins.ViewModels.Interfaces
{
    public interface ISettingsViewModel
    {
    }
}
