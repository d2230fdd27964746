/*
 * Adds the cryo lamella-site features to the host application as a composable plugin. Initialize
 * reads host services, loads or creates stored cryo settings, and decides from those settings, the
 * license and whether a SEM manager exists which site, timeline, settings, toolbar and menu
 * controls to add. It follows the selected layer: when the site manager can serve that annotation
 * layer it builds a SiteViewModel and binds it to the controls on the dispatcher. It can host a
 * named-pipe bridge service, and while any bridge client is connected some site controls are
 * hidden. A directory watcher imports new files into the current annotation's timeline. Close
 * undoes Initialize's subscriptions and must only run after Initialize.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Plugin
{
    using System;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Windows.Controls;
    using global::Plugin.Cryo.AutoTemBridge.Service;
    using Rendario.Applications.Perseus.Plugin.Cryo.Manager;
    using Rendario.Applications.Perseus.Plugin.Cryo.ViewModels;
    using Rendario.Applications.Perseus.Plugin.Cryo.Views;
    using Rendario.Applications.Perseus.Plugin.SEM.Interoperability;
    using Rendario.Applications.Perseus.Base.Types;
    using Maps.Common.Services;
    using Maps.Licensing.Interfaces;
    using Maps.Logging;
    using Maps.Plugins.Interfaces;
    using Maps.Plugins.Interfaces.Controls;
    using Maps.Plugins.Interfaces.Services;
    using Maps.Plugins.Interfaces.Services.DialogFactoryService;
    using Maps.Plugins.Interfaces.Services.DialogService;
    using Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.Contents;
    using Maps.Plugins.Interfaces.Services.ViewLookupService;
    using Maps.Plugins.Interfaces.Workflow;
    using Maps.Plugins.Services.Layers.DataCache;
    using Maps.Plugins.ViewModels;
    using Maps.Plugins.ViewModels.Interfaces;
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Exported both as IPluginFactory, an export that subclasses inherit, and as its own concrete
    /// type, so the host can discover it and other parts can import CryoPlugin directly.
    /// </summary>
    [InheritedExport(typeof(IPluginFactory))]
    [Export(typeof(CryoPlugin))]
    public class CryoPlugin : IPluginFactory, IServiceLocator, IPluginDescriptor, IWorkflowFactory, IPluginDependencies
    {
        /// <summary>
        /// Host locator kept for later lookups, such as the services passed to each new
        /// SiteViewModel and to the bridge service.
        /// </summary>
        private IServiceLocator serviceFactory;
        private IDispatcherService dispatcherService;
        private ISelectionService selectionService;
        private ILayersManagerService layersManagerService;
        private ILayerActionPanelService layerActionPanelService;
        private ILayerDataCache<SiteParameters> siteParametersCache;
        private ISemManager semManager;
        /// <summary>
        /// First microscope manager from the locator, whether connected or not; it is only checked
        /// for null or for an "Offline" mode when deciding which controls to add.
        /// </summary>
        private IMicroscopeManager anyMicroscopeManager;
        private IDirectoryWatcherService watcherService;
        private IConfigurationProvider configurationProvider;
        private IDialogService dialogService;
        private IDataStorageService dataStorageService;
        private IApplicationService applicationService;
        private ILicenseService licenseService;
        private IDirectoryWatcher directoryWatcher;
        private CryoSettings cryoSettings;
        /// <summary>
        /// Objects this plugin hands out through its own IServiceLocator implementation; GetService
        /// and GetServices scan this list in insertion order.
        /// </summary>
        private readonly List<object> pluginList = new List<object>();
        private CryoProjectSettingsHolder projectSettingsHolder;
        private ILayerActionList layerActionList;
        private SiteManager siteManager;
        private SiteControl siteControl;
        private TimelineControl timelineControl;
        private SiteViewModel siteViewModel;
        private ViewerContextMenuViewModel viewerContextMenuViewModel;
        private MainMenuViewModel mainMenuViewModel;
        private LayerActionToolbarControl layerActionToolbarControl;
        private ServiceHost host;
        private AutoTemBridgeService autoTemBridgeService;

        /// <summary>
        /// The current annotation and its SiteParameters are read and replaced together under
        /// currentLayerSyncObject in the CurrentAnnotation property.
        /// </summary>
        private IAnnotationLayer currentAnnotation;
        private SiteParameters currentSiteParameters;
        private readonly object currentLayerSyncObject = new object();
        private static readonly Guid laPluginGuid = new Guid("{D0B29C3D-8C01-47DA-98AF-73E63E96B42F}");

        /// <summary>
        /// Lowercase substrings matched against the microscope model name to choose the default for
        /// Enabled.
        /// </summary>
        private static readonly List<string> knownCryoNames = new List<string> { "aquilos" };
        /// <summary>
        /// Names of connected bridge clients, accessed under a lock on the list itself; duplicates
        /// are kept, so a name that connects twice needs two disconnects before the list is empty.
        /// </summary>
        private List<string> connectedClients = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CryoPlugin"/> class.
        /// </summary>
        public CryoPlugin()
        {
        }

        /// <summary>
        /// Use this method to get reference to the object implementing IServicesFactory
        /// See Maps.Plugins.Interfaces project for interface definition
        /// </summary>
        /// <param name="serviceFactory">Object implementing IServicesFactory</param>
        public void Initialize(IServiceLocator serviceFactory)
        {
            // Services are resolved once here and any may come back null; a null semManager is
            // treated below as "no SEM available" and keeps the plugin inactive.
            this.serviceFactory = serviceFactory;
            this.dispatcherService = serviceFactory.GetService<IDispatcherService>();
            this.selectionService = serviceFactory.GetService<ISelectionService>();
            this.layersManagerService = serviceFactory.GetService<ILayersManagerService>();
            this.layerActionPanelService = serviceFactory.GetService<ILayerActionPanelService>();
            this.applicationService = serviceFactory.GetService<IApplicationService>();
            this.semManager = serviceFactory.GetService<ISemManager>();
            this.anyMicroscopeManager = serviceFactory.GetService<IMicroscopeManager>();
            this.watcherService = serviceFactory.GetService<IDirectoryWatcherService>();
            this.configurationProvider = serviceFactory.GetService<IConfigurationProvider>();
            this.dialogService = serviceFactory.GetService<IDialogService>();
            this.dataStorageService = serviceFactory.GetService<IDataStorageService>();
            this.licenseService = serviceFactory.GetService<ILicenseService>();

            // Per-annotation SiteParameters cache keyed by this plugin's id, shared with the site
            // manager, icon provider, layer filter and bridge so they all see the same parameter
            // objects.
            this.siteParametersCache = new AnnotationLayerDataCache<SiteParameters>(this.PluginGuid, serviceFactory);
            // Both handlers are removed again in Close.
            this.applicationService.CurrentProjectChanged += this.ApplicationService_CurrentProjectChanged;
            this.selectionService.CurrentLayerChanged += this.SelectionService_CurrentLayerChanged;

            // Add controls
            var uiPopService = serviceFactory.GetService<IUIPopulationService>();
            // The site and timeline controls are created even when the plugin is inactive, so the
            // CurrentAnnotation setter always has targets for its DataContext.
            this.siteControl = new SiteControl();
            this.timelineControl = new TimelineControl();
            uiPopService.AddControl(new SiteControlPlugin("Lamella Site", this.siteControl, this.PluginGuid, 10));
            uiPopService.AddControl(new SiteControlPlugin("Timeline", this.timelineControl, this.PluginGuid, 40));

            // First connected microscope manager or null; it only sets the default for Enabled
            // when the user never chose one.
            var microscopeMgr = serviceFactory.GetServices<IMicroscopeManager>().Where(mm => mm.IsConnected).FirstOrDefault();

            // Registration comes before reading; when nothing is stored yet, defaults are created
            // and stored at once so the next start finds them.
            this.configurationProvider.Register(PluginGuidHolder.Guid, "Cryo");
            this.cryoSettings = this.configurationProvider.GetSettings<CryoSettings>(PluginGuidHolder.Guid);
            if (this.cryoSettings == null)
            {
                this.cryoSettings = new CryoSettings();
                this.configurationProvider.StoreSettings(PluginGuidHolder.Guid, this.cryoSettings);
            }
            // Subscribed after defaulting, so the initial store does not go through the handler,
            // but the Enabled assignments below reach CryoSettings_PropertyChanged and get stored
            // if they raise PropertyChanged.
            this.cryoSettings.PropertyChanged += this.CryoSettings_PropertyChanged;

            // Disable connections on incompatible microscopes.
            if (!this.cryoSettings.EnabledIsSet)
            {
                // Default is true only for a non-null, connected manager whose model contains a
                // known cryo name; with no connected manager it becomes false.
                this.cryoSettings.Enabled = this.IsCryoEnabledMicroscope(microscopeMgr);
            }

            // Disable if we don't have a good license.
            if (!this.licenseService.GetLicense(LicenseOptionName.FullCryoTemPrep).IsActivated)
            {
                // Runs after the default and overrides even a value the user set explicitly, so an
                // inactive license always leaves the plugin disabled.
                this.cryoSettings.Enabled = false;
            }

            // The holder must exist before SiteManager, which receives it along with the shared
            // cache.
            this.projectSettingsHolder = new CryoProjectSettingsHolder(this.applicationService, this.configurationProvider);
            this.siteManager = new SiteManager(this.applicationService, this.layersManagerService, this.siteParametersCache, this.semManager, this.projectSettingsHolder);

            var siteIconProvider = new SiteIconProvider(this.siteManager, this.siteParametersCache);
            this.pluginList.Add(siteIconProvider);

            // Needs both Enabled and a SEM manager; for example, Enabled with no SEM manager
            // leaves it inactive, and then at most the settings tab and toolbar appear.
            this.Active = this.cryoSettings.Enabled && this.semManager != null;

            // Add settings to all work modes except Cryo connections mode for cryo disabled microscopes
            if (this.Active || semManager != null || this.anyMicroscopeManager == null || this.anyMicroscopeManager.CurrentMode == "Offline")
            {
                // Disable setting in Server/Client mode or when unlicensed.
                if (!this.applicationService.IsOfflineViewer && this.licenseService.GetLicense(LicenseOptionName.FullCryoTemPrep).IsActivated)
                {
                    // The view model edits the shared cryoSettings object, so changes made in the
                    // tab are persisted by CryoSettings_PropertyChanged.
                    var microscopeSettingsView = new MicroscopeSettingsView();
                    var microscopeSettingsViewModel = new MicroscopeSettingsViewModel(this.cryoSettings, this.dialogService);
                    microscopeSettingsView.DataContext = microscopeSettingsViewModel;

                    uiPopService.AddControl(new SettingsTabControlPlugin(microscopeSettingsView, this.PluginGuid, "Cryo", microscopeSettingsViewModel));
                }
            }

            // Everything in this block needs an active plugin, which also implies a non-null
            // semManager.
            if (this.Active)
            {
                this.layerActionToolbarControl = new LayerActionToolbarControl();
                uiPopService.AddControl(new LayerActionControlPlugin(this.layerActionToolbarControl, this.PluginGuid));

                var menuService = serviceFactory.GetService<IMenuPopulationService>();

                // Resumes watching the saved directory at startup; later changes to the watch
                // settings go through UpdateDirectoryWatching instead.
                if (this.cryoSettings.WatchActive)
                {
                    this.StartWatchingDirectory(this.cryoSettings.WatchedDirectory);
                }

                // One view model is shared by every context menu that the factory below creates.
                this.viewerContextMenuViewModel = new ViewerContextMenuViewModel(this.applicationService,
                                                                                 this.siteManager,
                                                                                 this.cryoSettings,
                                                                                 this.layersManagerService,
                                                                                 this.selectionService,
                                                                                 serviceFactory.GetService<IDialogService>(),
                                                                                 serviceFactory.GetService<ISystemLockService>(),
                                                                                 serviceFactory.GetService<IDispatcherService>(),
                                                                                 this.semManager,
                                                                                 this.projectSettingsHolder);

                if (this.semManager != null)
                {
                    // Add request to know when to request plane of sample.
                    this.semManager.Stage.SamplePlaneChanged += this.Stage_SamplePlaneChanged;
                }

                // The menu service calls this factory to get a menu; each call builds a new
                // ViewerContextMenu bound to the same shared view model.
                menuService.RegisterMenuAddon("mainViewerContextMenu", PluginGuidHolder.Guid, (guid) =>
                {
                    var menu = new ViewerContextMenu();

                    menu.DataContext = this.viewerContextMenuViewModel;

                    return menu;
                });

                // As with the context menu, every MainMenu the factory below creates shares this
                // one view model.
                this.mainMenuViewModel = new MainMenuViewModel(this.cryoSettings, this.semManager, this.dialogService);

                menuService.RegisterMenuAddon("menuBar", PluginGuidHolder.Guid, (guid) =>
                {
                    var menu = new MainMenu();

                    menu.DataContext = this.mainMenuViewModel;

                    return menu;
                });

                // Each lookup of FindEucentricPosViewModel gets a fresh FindEucentricPosView.
                this.ViewLookupService.RegisterView<FindEucentricPosViewModel>(() => { return new FindEucentricPosView(); });

                // The bridge needs a SEM manager; if it fails to open, the plugin keeps running
                // without it.
                if (semManager != null)
                {
                    InitializeAutoTemBridge();
                }
            }

            // Depends on Enabled, not Active, so the toolbar can appear without a SEM manager when
            // there is no microscope manager or it is in "Offline" mode.
            if (cryoSettings.Enabled)
            {
                if (semManager != null || anyMicroscopeManager == null || anyMicroscopeManager.CurrentMode == "Offline")
                {
                    uiPopService.AddControl(new ToolbarPlugin
                    {
                        Control = new ToolbarControl { DataContext = new ToolbarViewModel(serviceFactory.GetService<Maps.Plugins.ViewModels.Messaging.IEventAggregator>(),
                                                                                           licenseService,
                                                                                           this.cryoSettings,
                                                                                           serviceFactory.GetService<IApplicationService>().IsOfflineViewer) },
                        PluginGuid = this.PluginGuid
                    });
                }
            }

            // Runs once now and again on every project change, because the lamella list can only
            // be added while a project is open.
            this.SetupLayerActionPanel();
        }

        private void InitializeAutoTemBridge()
        {
            // The bridge gets the shared site manager, cache and project settings, so its edits
            // land in the same SiteParameters that the UI shows.
            this.autoTemBridgeService = new AutoTemBridgeService(semManager,
                                                                 serviceFactory.GetService<IProjectManagerService>(),
                                                                 this.layersManagerService,
                                                                 serviceFactory.GetService<IImageDataService>(),
                                                                 serviceFactory.GetService<IViewerService>(),
                                                                 this.configurationProvider,
                                                                 this.siteManager,
                                                                 this.siteParametersCache,
                                                                 this.projectSettingsHolder,
                                                                 serviceFactory.GetService<Maps.Common.Services.Metadata.Interfaces.IMetadataService>());

            // Fixed local named-pipe address; if another host already uses it, opening fails and
            // the handlers below leave the bridge disabled.
            Uri address = new Uri("net.pipe://localhost/AutoTemBridgeService/");
            // Passing an instance makes ServiceHost serve this one service object for every call.
            this.host = new ServiceHost(this.autoTemBridgeService,
                new Uri[] { address });

            // Every failure path logs and clears both fields, so the event hookup below is skipped
            // and ShutdownAutoTemBridge later has nothing to close.
            try
            {
                this.host.Open();
            }
            catch (TimeoutException te)
            {
                Log.WriteException("TimeoutException, WCF possibly needs repair, see Redmine #54290.  URI: " + address, "Developer2", "AutoTemPlugin", te);

                this.autoTemBridgeService = null;
                this.host = null;
            }
            catch (CommunicationException ce)
            {
                Log.WriteException("Communication exception. URI: " + address, "Developer2", "AutoTemPlugin", ce);

                // Abort tears the failed host down without a graceful close; only this branch
                // calls it before dropping the reference.
                this.host.Abort();

                this.autoTemBridgeService = null;
                this.host = null;
            }
            catch (System.Exception ex)
            {
                Log.WriteException("General exception. URI: " + address, "Developer2", "AutoTemPlugin", ex);
                this.autoTemBridgeService = null;
                this.host = null;
            }

            // Non-null only when Open succeeded, so client events are wired only for a running
            // host.
            if (this.autoTemBridgeService != null)
            {
                this.autoTemBridgeService.ClientConnected += this.AutoTemBridgeService_ClientConnected;
                this.autoTemBridgeService.ClientDisconnected += this.AutoTemBridgeService_ClientDisconnected;
            }
        }

        /// <summary>
        /// Does nothing when the bridge never started or failed to open, because both fields are
        /// null then; it closes the host before detaching the client events.
        /// </summary>
        private void ShutdownAutoTemBridge()
        {
            if (this.host != null)
            {
                this.host.Close();
                this.host = null;
            }

            if (this.autoTemBridgeService != null)
            {
                this.autoTemBridgeService.ClientConnected -= this.AutoTemBridgeService_ClientConnected;
                this.autoTemBridgeService.ClientDisconnected -= this.AutoTemBridgeService_ClientDisconnected;
                this.autoTemBridgeService = null;
            }
        }

        /// <summary>
        /// Records the client, then recomputes which site controls are visible.
        /// </summary>
        private void AutoTemBridgeService_ClientConnected(object sender, ClientEventArgs e)
        {
            lock (this.connectedClients)
            {
                this.connectedClients.Add(e.ClientName);
            }

            this.UpdateSiteVisibilities();
        }

        private void AutoTemBridgeService_ClientDisconnected(object sender, ClientEventArgs e)
        {
            lock (this.connectedClients)
            {
                // Removes only the first matching name and ignores names it does not hold.
                this.connectedClients.Remove(e.ClientName);
            }

            this.UpdateSiteVisibilities();
        }

        /// <summary>
        /// Hides the eucentric, lamella and status controls of the current site view model while
        /// any bridge client is connected; it is also called after each new SiteViewModel is built
        /// so the state carries across layer changes.
        /// </summary>
        private void UpdateSiteVisibilities()
        {
            if (this.siteViewModel == null)
            {
                return;
            }

            // The count is taken under the lock and the view-model properties are set outside it.
            bool connectionsEmpty;
            lock (this.connectedClients)
            {
                connectionsEmpty = this.connectedClients.Count == 0;
            }

            this.siteViewModel.EucentricPositionVisible = connectionsEmpty;
            this.siteViewModel.LamellaPositionVisible = connectionsEmpty;
            this.siteViewModel.StatusChangesVisible = connectionsEmpty;
        }

        /// <summary>
        /// False for a null or disconnected manager; otherwise the model name decides.
        /// </summary>
        private bool IsCryoEnabledMicroscope(IMicroscopeManager microscopeMgr)
        {
            return (microscopeMgr != null) && microscopeMgr.IsConnected && this.ContainsKnownCryoNames(microscopeMgr.MicroscopeModel);
        }

        /// <summary>
        /// Case-insensitive substring match: the model is lowercased and checked against each
        /// lowercase entry, returning on the first hit.
        /// </summary>
        private bool ContainsKnownCryoNames(string microscopeModel)
        {
            string lower = microscopeModel.ToLower();
            foreach (var cryoName in knownCryoNames)
            {
                if (lower.Contains(cryoName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Close and perform cleanup
        /// </summary>
        public void Close()
        {
            // Assumes Initialize ran, since selectionService and applicationService are
            // dereferenced without null checks; cryoSettings alone is guarded.
            this.ShutdownAutoTemBridge();

            if (this.cryoSettings != null)
            {
                this.cryoSettings.PropertyChanged -= this.CryoSettings_PropertyChanged;
            }

            this.selectionService.CurrentLayerChanged -= this.SelectionService_CurrentLayerChanged;

            // Only detaches the FileCreated handler and drops the watcher reference.
            this.FinishWatchingDirectory();

            this.applicationService.CurrentProjectChanged -= this.ApplicationService_CurrentProjectChanged;
        }

        /// <summary>
        /// Does nothing when the plugin is disabled; when a project is open it adds the "Lamella
        /// sites" list, and it asks for the panel to open even with no project.
        /// </summary>
        private void SetupLayerActionPanel()
        {
            if (this.cryoSettings.Enabled)
            {
                if (this.applicationService.CurrentProject != null)
                {
                    // Filter trace: a layer that is not an annotation, is owned by another plugin,
                    // cannot be served, has no parameters, or has an empty LamellaPosition is
                    // excluded; only layers with a set lamella position are listed.
                    this.layerActionList = this.layerActionPanelService.AddList(null, "Lamella sites", (ILayer l) =>
                    {
                        var layer = l as IAnnotationLayer;
                        if ((layer == null) || (layer.PluginGuid != this.PluginGuid) || !this.siteManager.CanServe(layer))
                        {
                            return false;
                        }

                        var parameters = this.siteParametersCache.GetOrCreateParameters(layer);
                        if (parameters == null)
                        {
                            return false;
                        }

                        return !parameters.LamellaPosition.IsEmpty;
                    }, true);
                }

                this.layerActionPanelService.RequestOpenPanel();
            }
        }

        /// <summary>
        /// Either restarts watching on the current directory or stops, depending on WatchActive.
        /// </summary>
        private void UpdateDirectoryWatching()
        {
            if ((this.cryoSettings != null) && this.cryoSettings.WatchActive)
            {
                this.StartWatchingDirectory(this.cryoSettings.WatchedDirectory);
            }
            else
            {
                this.FinishWatchingDirectory();
            }
        }

        /// <summary>
        /// Any previous watcher is detached first, so at most one FileCreated subscription exists;
        /// if CreateWatcher returns null, nothing is watched.
        /// </summary>
        private void StartWatchingDirectory(string path)
        {
            this.FinishWatchingDirectory();

            this.directoryWatcher = this.watcherService.CreateWatcher(path);
            if (this.directoryWatcher != null)
            {
                this.directoryWatcher.FileCreated += this.DirectoryWatcher_FileCreated;
            }
        }

        private void FinishWatchingDirectory()
        {
            if (this.directoryWatcher != null)
            {
                this.directoryWatcher.FileCreated -= this.DirectoryWatcher_FileCreated;
                this.directoryWatcher = null;
            }
        }

        private void ApplicationService_CurrentProjectChanged(object sender, System.EventArgs e)
        {
            this.SetupLayerActionPanel();
        }

        /// <summary>
        /// Prompts only when the current project has no sample-plane records; with no project
        /// nothing happens.
        /// </summary>
        private void Stage_SamplePlaneChanged(object sender, SamplePlaneChangedEventArgs e)
        {
            if (this.ProjectSettings != null && this.ProjectSettings.CryoSamplePlaneRecords.Count == 0)
            {
                var isFine = this.dialogService.ShowMessage("Sample Tilt", String.Format("Sample tilt needs to be properly set first. Please select cryo panel in XTUI and go to mapping position. Click OK when finished."),
                    Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.ButtonPreset.OK, Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.DialogIcon.Warning);

                if (isFine == Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.Result.OK)
                {
                    // The handler is detached while SetSamplePlane runs so any change event it
                    // raises cannot re-enter here and prompt again; a record is then added, so
                    // later plane changes no longer prompt.
                    this.semManager.Stage.SamplePlaneChanged -= this.Stage_SamplePlaneChanged;
                    this.semManager.Stage.SetSamplePlane();
                    this.semManager.Stage.SamplePlaneChanged += this.Stage_SamplePlaneChanged;
                    this.ProjectSettings.CryoSamplePlaneRecords.Add(new CryoSamplePlaneRecord(this.applicationService, this.semManager));
                }
            }
        }

        /// <summary>
        /// Resolved from the static MapsServices on every access, not from the injected locator.
        /// </summary>
        private IDialogFactoryService DialogFactoryService
        {
            get { return MapsServices.GetService<IDialogFactoryService>(); }
        }

        private IViewLookupService ViewLookupService
        {
            get { return MapsServices.GetService<IViewLookupService>(); }
        }

        /// <summary>
        /// Ignores new files when no annotation layer is current. With AutomaticImport set it
        /// imports without asking; otherwise Yes imports, and Yes with "not again" turns
        /// AutomaticImport on, while No with "not again" stops watching and clears WatchActive.
        /// </summary>
        private void DirectoryWatcher_FileCreated(object sender, Base.Types.EventArgs<string> e)
        {
            // Read once under the lock, so a layer change during the dialog does not move the
            // import to another annotation.
            IAnnotationLayer annotation = this.CurrentAnnotation;
            if (annotation != null)
            {
                string filename = Path.GetFileName(e.Data);
                bool importFile = (this.cryoSettings != null) && this.cryoSettings.AutomaticImport;
                if (!importFile)
                {
                    var dialogViewModel = this.DialogFactoryService.CreateSimpleMessageBoxDialog("New file information", String.Format("New file {0} has been found. Import to project?", filename), Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.ButtonPreset.YesNo, Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.DialogIcon.Question);
                    dialogViewModel.IsNotAgainVisible = true;
                    dialogViewModel.ShowDialog();
                    if (dialogViewModel.Result == Maps.Plugins.Interfaces.Services.DialogFactoryService.Dialogs.MessageDialog.Result.Yes)
                    {
                        importFile = true;
                        if (dialogViewModel.IsNotAgainChecked)
                        {
                            if (this.cryoSettings != null)
                            {
                                this.cryoSettings.AutomaticImport = true;
                            }
                        }
                    }
                    else
                    {
                        importFile = false;
                        if (dialogViewModel.IsNotAgainChecked)
                        {
                            this.FinishWatchingDirectory();
                            if (this.cryoSettings != null)
                            {
                                // Clearing WatchActive also goes through
                                // CryoSettings_PropertyChanged, which stores the setting and calls
                                // UpdateDirectoryWatching, which finds no watcher left to detach.
                                this.cryoSettings.WatchActive = false;
                            }
                        }
                    }
                }

                if (importFile)
                {
                    // The file is stored against the captured annotation's Guid; a timeline entry
                    // is added only when a project path comes back, stamped with the import time.
                    IDataStoreResult result = this.dataStorageService.StoreFileForLayer(e.Data, annotation.Guid, this, false);
                    if (!String.IsNullOrEmpty(result.PathInProject))
                    {
                        var parameters = this.siteParametersCache.GetOrCreateParameters(annotation);
                        parameters.TimelineItems.Add(new SiteTimelineFile(DateTime.Now, result.PathInProject));
                    }
                }
            }
        }

        /// <summary>
        /// Every property change persists the whole settings object; only the two watch properties
        /// restart or stop the directory watcher.
        /// </summary>
        private void CryoSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.configurationProvider.StoreSettings(PluginGuidHolder.Guid, this.cryoSettings);

            if ((e.PropertyName == "WatchActive") || (e.PropertyName == "WatchedDirectory"))
            {
                this.UpdateDirectoryWatching();
            }
        }

        private void SelectionService_CurrentLayerChanged(object sender, System.EventArgs e)
        {
            // A selection that is not an annotation layer casts to null, which clears the site
            // view through the setter.
            this.CurrentAnnotation = this.selectionService.CurrentLayer as IAnnotationLayer;
        }

        /// <summary>
        /// Value changed due to either layer changed or SiteParameters changed. 
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the event arguments.</param>
        private void CurrentSiteParameters_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The list is null until SetupLayerActionPanel has run with an open project;
            // ForceUpdate re-runs the filter, whose result depends on LamellaPosition.
            if (this.layerActionList != null)
            {
                this.layerActionList.ForceUpdate();
            }
        }

        /// <summary>
        /// The getter and setter share one lock; setting the same value again is a no-op, so the
        /// SiteViewModel is rebuilt only on a real change.
        /// </summary>
        public IAnnotationLayer CurrentAnnotation
        {
            get
            {
                lock (this.currentLayerSyncObject)
                {
                    return this.currentAnnotation;
                }
            }
            set
            {
                lock (this.currentLayerSyncObject)
                {
                    if (this.currentAnnotation != value)
                    {
                        if (this.currentSiteParameters != null)
                        {
                            // The old parameters are unsubscribed before the fields are replaced,
                            // so only the current layer's changes refresh the list.
                            this.currentSiteParameters.PropertyChanged -= this.CurrentSiteParameters_PropertyChanged;
                        }

                        // Layers the site manager cannot serve, and null, clear all three fields,
                        // which later sets null as the DataContext of every control.
                        if ((value != null) && this.siteManager.CanServe(value))
                        {
                            this.currentAnnotation = value;
                            this.currentSiteParameters = this.siteParametersCache.GetOrCreateParameters(this.currentAnnotation);

                            // A new view model is built on every change and receives this plugin
                            // as its service locator.
                            this.siteViewModel = new SiteViewModel(this.currentAnnotation, this.currentSiteParameters, this.projectSettingsHolder, this.cryoSettings, this.semManager, this.applicationService, this.serviceFactory.GetService<ISystemLockService>(), this.serviceFactory.GetService<IDataStorageService>(), this.serviceFactory.GetService<IDispatcherService>(), this.serviceFactory, this);
                            this.UpdateSiteVisibilities();
                        }
                        else
                        {
                            this.currentAnnotation = null;
                            this.currentSiteParameters = null;
                            this.siteViewModel = null;
                        }

                        if (this.currentSiteParameters != null)
                        {
                            this.currentSiteParameters.PropertyChanged += this.CurrentSiteParameters_PropertyChanged;
                        }

                        // DataContext is assigned through the dispatcher; the lambda reads the
                        // siteViewModel field when it runs, so a queued update binds the newest
                        // view model.
                        this.dispatcherService.BeginInvoke(() =>
                        {
                            if (this.siteControl != null)
                            {
                                this.siteControl.DataContext = this.siteViewModel;
                            }

                            if (this.timelineControl != null)
                            {
                                this.timelineControl.DataContext = this.siteViewModel;
                            }

                            if (this.layerActionToolbarControl != null)
                            {
                                this.layerActionToolbarControl.DataContext = this.siteViewModel;
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Gets the current project's settings.
        /// </summary>
        public CryoProjectSettings ProjectSettings
        {
            // Can be null, which Stage_SamplePlaneChanged checks before reading records.
            get { return this.projectSettingsHolder.ProjectSettings; }
        }

        /// <summary>
        /// Returns the first pluginList entry assignable to T, or null; the list holds only the
        /// SiteIconProvider added in Initialize.
        /// </summary>
        public T GetService<T>() where T : class
        {
            foreach (var plugin in this.pluginList)
            {
                if (plugin is T)
                {
                    return plugin as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every matching entry into a new list on each call; it is empty when none match.
        /// </summary>
        public IEnumerable<T> GetServices<T>() where T : class
        {
            var services = new List<T>();

            foreach (var plugin in this.pluginList)
            {
                if (plugin is T)
                {
                    services.Add(plugin as T);
                }
            }

            return services;
        }

        /// <summary>
        /// The plugin registers no workflows, and GetWorkflows hands back a new empty list each
        /// time.
        /// </summary>
        public void InitializeWorkflows(IWorkflowCreator creator)
        {
        }

        public IList<IWorkflow> GetWorkflows()
        {
            return new List<IWorkflow>();
        }

        public string DisplayName
        {
            get { return "CryoTemPrep"; }
        }

        /// <summary>
        /// Reports the version of the executing assembly.
        /// </summary>
        public Version Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Set only in Initialize; it stays false until then.
        /// </summary>
        public bool Active { get; private set; }

        /// <summary>
        /// Same id used for the configuration registration, the cache and every control this plugin
        /// adds.
        /// </summary>
        public Guid PluginGuid => PluginGuidHolder.Guid;

        /// <summary>
        /// Returns a new list with one fixed id on every access.
        /// </summary>
        public IList<Guid> PluginDependencies
        {
            get
            {
                return new List<Guid> { new Guid("{BB3B6396-7DBC-41DA-810A-32B583F4D214}") };
            }
        }

        /// <summary>
        /// Also a new single-id list on every access.
        /// </summary>
        public IList<Guid> InitializationDependencies
        {
            get
            {
                return new List<Guid> { new Guid("{9228DB87-59FE-48DB-819E-AF92F59751F5}") };
            }
        }

        /// <summary>
        /// The plugin supplies no default application state.
        /// </summary>
        public IApplicationState DefaultState
        {
            get
            {
                return null;
            }
        }
    }
}
