// Stand-in for the Maps host program's per-layer data cache. Not the host's code.
namespace Maps.Plugins.Services.Layers.DataCache
{
    using System;
    using System.Collections.Generic;
    using Maps.Plugins.Interfaces;

    public interface ILayerDataCache<T>
    {
        T GetOrCreateParameters(ILayer layer);
    }

    /// <summary>
    /// Keeps one T for each annotation layer of the plug-in; none for other layers.
    /// </summary>
    public class AnnotationLayerDataCache<T> : ILayerDataCache<T> where T : class, new()
    {
        private readonly Dictionary<Guid, T> parameters = new Dictionary<Guid, T>();
        private readonly Guid pluginGuid;

        public AnnotationLayerDataCache(Guid pluginGuid, IServiceLocator serviceLocator)
        {
            this.pluginGuid = pluginGuid;
        }

        public T GetOrCreateParameters(ILayer layer)
        {
            var annotationLayer = layer as IAnnotationLayer;
            if (annotationLayer == null || annotationLayer.PluginGuid != this.pluginGuid)
            {
                return null;
            }

            lock (this.parameters)
            {
                T found;
                if (!this.parameters.TryGetValue(layer.Guid, out found))
                {
                    found = new T();
                    this.parameters.Add(layer.Guid, found);
                }

                return found;
            }
        }
    }
}
