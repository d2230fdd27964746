// Stand-in for the Maps host program's message dialog options. Not the host's code.
namespace Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog
{
    public enum ButtonPreset
    {
        OK,
        YesNo
    }

    public enum DialogIcon
    {
        Warning,
        Question
    }

    public enum Result
    {
        None,
        OK,
        Yes,
        No
    }
}
