// Stand-in for the Maps host program's message box dialog. Not the host's code.
namespace Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.Contents
{
    public interface ISimpleMessageBoxDialog
    {
        bool IsNotAgainVisible { get; set; }

        bool IsNotAgainChecked { get; }

        Result Result { get; }

        void ShowDialog();
    }
}
