/*
 * Loads one plug-in assembly into a MEF catalog, takes its IPluginFactory export and hands it a
 * service locator built around a selection service, a UI population service, an SEM manager marked
 * connected and an application service holding one project. After Initialize it makes a layer
 * owned by the plug-in the current layer, prints each control the plug-in registered and the data
 * context of the one headed "Lamella Site", then calls Close. The container is disposed when the
 * using block ends, after Close.
 */
namespace CryoHost
{
    using System;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Reflection;
    using Maps.Common.Services;
    using Maps.Licensing.Interfaces;
    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Controls;
    using Maps.Plugins.Interfaces.Services;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;

    /// <summary>
    /// Does the host's part: composes the plug-in, hands it the stand-in services, selects one of its sites, closes it.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var catalog = new AssemblyCatalog(Assembly.Load("Rendario.Applications.Perseus.Plugin.Cryo.Plugin"));
            using (var container = new CompositionContainer(catalog))
            {
                // GetExportedValue throws unless the catalog holds exactly one IPluginFactory
                // export.
                var plugin = container.GetExportedValue<IPluginFactory>();
                var selection = new SelectionService();
                var ui = new UIPopulationService();
                var microscope = new SemManager { IsConnected = true, MicroscopeModel = "Aquilos 2", CurrentMode = "Online" };
                var application = new ApplicationService { CurrentProject = new Project("Example") };
                var services = new ServiceLocator(new DispatcherService(), selection, application, microscope, new ConfigurationProvider(), ui, new LicenseService());
                // Assigned before Initialize, so the static locator already holds these same
                // services while the plug-in initializes.
                MapsServices.Locator = services;

                plugin.Initialize(services);
                Console.WriteLine("{0} {1}, active: {2}", ((IPluginDescriptor)plugin).DisplayName, ((IPluginDescriptor)plugin).Version, plugin.Active);
                // The layer's owner Guid comes from the plug-in's own descriptor.
                selection.CurrentLayer = new AnnotationLayer(((IPluginDescriptor)plugin).PluginGuid);
                foreach (var control in ui.Controls)
                {
                    Console.WriteLine("{0}: {1}", control.GetType().Name, control.Control.GetType().Name);
                }

                // First throws InvalidOperationException when no registered edit control has this
                // header.
                var site = ui.Controls.OfType<IAnnotationLayerEditControl>().First(c => c.Header == "Lamella Site");
                Console.WriteLine("Lamella Site DataContext: {0}", site.Control.DataContext);
                plugin.Close();
            }
        }
    }
}
