// Stand-in for the Maps host program's view lookup service. Not the host's code.
namespace Maps.Plugins.Interfaces.Services.ViewLookupService
{
    using System;
    using System.Windows.Controls;

    public interface IViewLookupService
    {
        void RegisterView<TViewModel>(Func<Control> createView);
    }
}
