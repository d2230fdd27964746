// Stand-in for the Maps host program: the services that the Cryo plug-in asks for, with plain in-memory
// implementations of those that the example host and the tests use. Not the host's code.
namespace Maps.Plugins.Interfaces.Services
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Maps.Plugins.Interfaces.Controls;
    using Rendario.Applications.Perseus.Base.Types;

    public interface IDispatcherService
    {
        void BeginInvoke(Action action);
    }

    public interface ISelectionService
    {
        event EventHandler CurrentLayerChanged;

        ILayer CurrentLayer { get; }
    }

    public interface ILayersManagerService
    {
    }

    public interface ILayerActionPanelService
    {
        ILayerActionList AddList(object icon, string header, Func<ILayer, bool> filter, bool expanded);

        void RequestOpenPanel();
    }

    public interface ILayerActionList
    {
        void ForceUpdate();
    }

    public interface IApplicationService
    {
        event EventHandler CurrentProjectChanged;

        IProject CurrentProject { get; }

        bool IsOfflineViewer { get; }
    }

    public interface IUIPopulationService
    {
        void AddControl(IPluginControl control);
    }

    public interface IMenuPopulationService
    {
        void RegisterMenuAddon(string menuName, Guid pluginGuid, Func<Guid, MenuItem> createMenu);
    }

    public interface ISystemLockService
    {
    }

    public interface IProjectManagerService
    {
    }

    public interface IImageDataService
    {
    }

    public interface IViewerService
    {
    }

    public interface IDirectoryWatcherService
    {
        IDirectoryWatcher CreateWatcher(string path);
    }

    public interface IDirectoryWatcher
    {
        event EventHandler<EventArgs<string>> FileCreated;
    }

    public interface IConfigurationProvider
    {
        void Register(Guid guid, string name);

        T GetSettings<T>(Guid guid) where T : class;

        void StoreSettings(Guid guid, object settings);
    }

    public interface IDataStorageService
    {
        IDataStoreResult StoreFileForLayer(string path, Guid layerGuid, IPluginDescriptor plugin, bool move);
    }

    public interface IDataStoreResult
    {
        string PathInProject { get; }
    }

    /// <summary>
    /// Runs each action at once on the calling thread.
    /// </summary>
    public class DispatcherService : IDispatcherService
    {
        public void BeginInvoke(Action action) => action();
    }

    public class SelectionService : ISelectionService
    {
        private ILayer currentLayer;

        public event EventHandler CurrentLayerChanged;

        public ILayer CurrentLayer
        {
            get { return this.currentLayer; }
            set
            {
                this.currentLayer = value;
                this.CurrentLayerChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class ApplicationService : IApplicationService
    {
        private IProject currentProject;

        public event EventHandler CurrentProjectChanged;

        public IProject CurrentProject
        {
            get { return this.currentProject; }
            set
            {
                this.currentProject = value;
                this.CurrentProjectChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsOfflineViewer { get; set; }
    }

    /// <summary>
    /// Keeps the settings in memory, by Guid.
    /// </summary>
    public class ConfigurationProvider : IConfigurationProvider
    {
        private readonly Dictionary<Guid, object> settings = new Dictionary<Guid, object>();

        public void Register(Guid guid, string name)
        {
        }

        public T GetSettings<T>(Guid guid) where T : class
        {
            object stored;
            return this.settings.TryGetValue(guid, out stored) ? stored as T : null;
        }

        public void StoreSettings(Guid guid, object settings)
        {
            this.settings[guid] = settings;
        }
    }

    public class UIPopulationService : IUIPopulationService
    {
        public List<IPluginControl> Controls { get; } = new List<IPluginControl>();

        public void AddControl(IPluginControl control)
        {
            this.Controls.Add(control);
        }
    }
}
