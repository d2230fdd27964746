// Stand-in for the Maps host program: the control interfaces that the Cryo plug-in implements. Not the host's code.
namespace Maps.Plugins.Interfaces.Controls
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// What the host's UI population service takes.
    /// </summary>
    public interface IPluginControl
    {
        Control Control { get; }

        Guid PluginGuid { get; }
    }

    public interface IAnnotationLayerEditControl : IPluginControl
    {
        string Header { get; }

        int RequestedPositionInUi { get; }

        bool CanServe(IAnnotationLayer layer);
    }

    public interface ILayerActionToolbarControl : IPluginControl
    {
    }

    public interface IToolbarControl : IPluginControl
    {
    }

    public interface ILayerIconProvider
    {
        event EventHandler<LayerEventArgs> StatusIconChanged;

        Control GetIconControl(ILayer layer);

        Control GetStatusIconControl(ILayer layer);
    }
}
