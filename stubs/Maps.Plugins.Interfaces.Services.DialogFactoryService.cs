// Stand-in for the Maps host program's dialog factory. Not the host's code.
namespace Maps.Plugins.Interfaces.Services.DialogFactoryService
{
    using Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog;
    using Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.Contents;

    public interface IDialogFactoryService
    {
        ISimpleMessageBoxDialog CreateSimpleMessageBoxDialog(string title, string message, ButtonPreset buttons, DialogIcon icon);
    }
}
