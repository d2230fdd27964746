// Stand-in for the Maps host program's dialog service. Not the host's code.
namespace Maps.Plugins.Interfaces.Services.DialogService
{
    using Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog;

    public interface IDialogService
    {
        Result ShowMessage(string title, string message, ButtonPreset buttons, DialogIcon icon);
    }
}
