// Stand-in for the Maps host program: the plug-in interfaces that the Cryo plug-in uses, with a plain service
// locator, project and annotation layer for the example host and the tests. Not the host's code.
namespace Maps.Plugins.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public interface IPluginFactory
    {
        bool Active { get; }

        void Initialize(IServiceLocator serviceFactory);

        void Close();
    }

    public interface IServiceLocator
    {
        T GetService<T>() where T : class;

        IEnumerable<T> GetServices<T>() where T : class;
    }

    public interface IPluginDescriptor
    {
        string DisplayName { get; }

        Version Version { get; }

        Guid PluginGuid { get; }
    }

    public interface IPluginDependencies
    {
        IList<Guid> PluginDependencies { get; }

        IList<Guid> InitializationDependencies { get; }
    }

    public interface ILayer
    {
        Guid Guid { get; }
    }

    public interface IAnnotationLayer : ILayer
    {
        Guid PluginGuid { get; }
    }

    public interface IProject
    {
        Guid Guid { get; }

        string Name { get; }
    }

    public class LayerEventArgs : EventArgs
    {
    }

    public class ServiceLocator : IServiceLocator
    {
        private readonly List<object> services;

        public ServiceLocator(params object[] services)
        {
            this.services = new List<object>(services);
        }

        public T GetService<T>() where T : class => this.services.OfType<T>().FirstOrDefault();

        public IEnumerable<T> GetServices<T>() where T : class => this.services.OfType<T>();
    }

    public class Project : IProject
    {
        public Project(string name)
        {
            this.Name = name;
        }

        public Guid Guid { get; } = Guid.NewGuid();

        public string Name { get; }
    }

    public class AnnotationLayer : IAnnotationLayer
    {
        public AnnotationLayer(Guid pluginGuid)
        {
            this.PluginGuid = pluginGuid;
        }

        public Guid Guid { get; } = Guid.NewGuid();

        public Guid PluginGuid { get; }
    }
}
