/*
 * Hosts a device's settings screen as a WPF user control and wires it to device services, a Unity
 * container and a shared view model. The constructor that takes only a container loads the XAML
 * and attaches handlers, but InitializePlugin does the real setup. It builds the clients and
 * views, subscribes to device events, loads values, then starts the main worker and shows the
 * tabs' busy animations. The forMacro constructor skips the XAML and only builds the clients and
 * view model, then loads profile and macro data on its own background worker. Per-tab workers
 * check CancellationPending between steps and pass work that touches controls through the
 * Dispatcher.
 */
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.AvaT1Refresh;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Contract.Common;
using Contract.LightingEffectsLib;
using Contract.MappingsLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Unity;

namespace Ixtelin.AvaT1Refresh.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// InitializePlugin resets this to -1.
        /// </summary>
        private int isBackForward;
        private bool isMouseUp = false;
        private bool isMouseDown = false;
        private ushort scanCode;
        private ushort virtualKey;
        ExtendedKey extendedKey;
        Modifier modifier;
        private string pressedKeyName = string.Empty;
        private string originalCombination;

        public string SelectedGrid { set { } }
        public bool IsFirstRun { get; set; }

        private bool IsFromRemap = false;
        private bool isCancelRemap = false;
        List<Profile> objProfileList = new List<Profile>();
        private bool selectedTabIndexInitialized = false;
        ContainerLoader containerLoader;
        Unity.UnityContainer container;
        List<LightingEffects> objLightPacks = null;
        BrushConverter converter;
        UserNavigationHistory objUserNavigationHistory;
        Profile objCurrentSelectedProfile;

        private IBaseModel getSetObjIBaseModel;
        private IBaseModel oldButtonActionBaseModel;

        DeviceEventsClient dec = default(DeviceEventsClient);
        bool bCustomizeTab = false;
        bool bPerformanceTab = false;
        bool bLightingTab = false;
        bool bPowerTab = false;

        /// <summary>
        /// Started by InitializePlugin. RunWorkerAsync throws while the worker is still busy, so
        /// InitializePlugin must not run again until this worker has completed.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker() { WorkerSupportsCancellation = true };

        ProfileControllerClient objProfileControllerClient;
        MappingClient objMappingClient;
        Mappings objKeyMappingList;
        MacroClient objMacroClient;
        IKeyboardMouseEvents globalHook = null;
        private Contract.DefaultMappingsLib.DefaultMappings _defaultMappings;

        DefaultMappingClient _defaultMappingsClient;
        private KeyHelper _keyHelper;

        TurboModeModel objLocalMouseModel;
        TurboModeModel objLocalKeyboardModel;
        OnBoardMemClient objOnBoardMemClient;
        SwapMouseButtonsClient _swapMouseButtonsClient;

        KeyboardKeysClient _keyLib;

        AvaT1RefreshVM objAvaT1RefreshVM;
        AvaT1RefreshTopViewControl objAvaT1RefreshTopViewControl;
        private const string topViewImage = "pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Images/AvaT1Refresh_normal_top_view.png";
        private string btnGroupListJson;

        LightingEffectsClient effectsClient;

        private bool _isLoading = false;
        private ButtonModel lastSelectedButtonModel = null;

        /// <summary>
        /// One worker per tab. The constructor that loads the XAML attaches their DoWork and
        /// RunWorkerCompleted handlers, so they can stop early through CancelAsync.
        /// </summary>
        BackgroundWorker
            workerPerformance = new BackgroundWorker() { WorkerSupportsCancellation = true },
            workerCalibration = new BackgroundWorker() { WorkerSupportsCancellation = true },
            workerPower = new BackgroundWorker() { WorkerSupportsCancellation = true };

        private bool IsAnimationOnGoing = false;

        Ixtelin.Synapse3.ButtonAssignment.KeyboardFunctionCommon _keyboardFunctionCommon;

        private System.Timers.Timer _timer;
        private bool isFromTabItemClick;

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        /// <summary>
        /// Loads the XAML and attaches the Loaded, Unloaded and worker handlers only. The view
        /// model, service clients and Unity container are created later by InitializePlugin, which
        /// must run before the control is used.
        /// </summary>
        public MainControl(Unity.IUnityContainer container)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
                throw;
            }
            this.Loaded += MainControl_Loaded;
            this.Unloaded += MainControl_Unloaded;
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            workerPerformance.DoWork += WorkerPerformance_DoWork;
            workerPerformance.RunWorkerCompleted += WorkerPerformance_RunWorkerCompleted;
            workerCalibration.DoWork += WorkerCalibration_DoWork;
            workerCalibration.RunWorkerCompleted += WorkerCalibration_RunWorkerCompleted;
            workerPower.DoWork += WorkerPower_DoWork;
            workerPower.RunWorkerCompleted += WorkerPower_RunWorkerCompleted;
        }

        /// <summary>
        /// Returns null until InitializePlugin or the forMacro constructor has created the top view
        /// control.
        /// </summary>
        public ICustomizeView GetCustomizeView{
            get{
                return objAvaT1RefreshTopViewControl;
            }
        }

        /// <summary>
        /// Used without InitializeComponent and without the Loaded and Unloaded handlers. It builds
        /// the view model and service clients, loads the button groups, then fetches profile and
        /// macro data on a new local BackgroundWorker that is separate from the worker field.
        /// </summary>
        public MainControl(Unity.IUnityContainer container, string forMacro)
        {
            _keyboardFunctionCommon = new Ixtelin.Synapse3.ButtonAssignment.KeyboardFunctionCommon(EnableCancelSaveButton, DisableCancelSaveButton);
            lastSelectedButtonModel = null;
            objAvaT1RefreshVM = new AvaT1RefreshVM(this, memoryIcon, container);
            objLightPacks = new List<LightingEffects>();
            this.DataContext = objAvaT1RefreshVM;
            objProfileControllerClient = new ProfileControllerClient();
            objAvaT1RefreshTopViewControl = new AvaT1RefreshTopViewControl();
            objMappingClient = new MappingClient();
            objKeyMappingList = new Mappings();
            objMacroClient = new MacroClient();
            objLocalMouseModel = new TurboModeModel();
            objLocalKeyboardModel = new TurboModeModel();
            _swapMouseButtonsClient = new SwapMouseButtonsClient();

            _keyLib = new KeyboardKeysClient();
            _keyHelper = new KeyHelper();

            _defaultMappingsClient = new DefaultMappingClient();

            LoadButtonGroups();

            //Load Macro Data
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += Worker_LoadMacroData;
            worker.RunWorkerCompleted += Worker_MacroDataLoaded;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after Worker_LoadMacroData whether it loaded data, returned early or logged an
        /// exception, because that method catches everything itself and so the worker always
        /// completes normally.
        /// </summary>
        private void Worker_MacroDataLoaded(object sender, RunWorkerCompletedEventArgs e)
        {
            UtilityFunctions.RaiseMacroDataLoadedEvent();
        }

        /// <summary>
        /// Runs on a background thread. If no profile is selected after LoadProfiles, it returns
        /// before ActiveProfile, the mappings and handedness are set.
        /// </summary>
        private void Worker_LoadMacroData(object sender, DoWorkEventArgs e)
        {
            try
            {
                LoadProfiles();
                if (objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile == null)
                {
                    return;
                }
                ApplicationSetting._instance.ActiveProfile = objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.DeviceProfile;
                // Fire-and-forget: any exception thrown by SetDefaultMappings stays in the
                // returned task and is not caught by the surrounding try.
                Task.Run(() => SetDefaultMappings());

                ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= PlugedDevices_CollectionChanged;
                objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);

                Contract.SwapMouseButtonsLib.SwapMouseButtons handedness = _swapMouseButtonsClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);

                // When no handedness record exists for the device, IsRightHanded keeps its current
                // value.
                if (handedness != null)
                {
                    objAvaT1RefreshVM.GetAvaT1Refresh.IsRightHanded = handedness.RightHandedMouse;
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the completion handler still raises the
                // macro-data-loaded event.
                RzLogger.WriteLine("exception:" + ex);
            }
        }

        /// <summary>
        /// Handles a language change. It expects SelectedProfile to be set, reloads key status for
        /// the profile's dual mode, rebinds assignments, and re-translates the current button
        /// action, its saved copy, the drag hint and each onboard-memory profile.
        /// </summary>
        private void UtilityFunctions_LanguageChanged()
        {            
            LoadKeysStatus(objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode);
            objAvaT1RefreshTopViewControl.AssignmentBinding();

            if (this.GetSetObjIBaseModel != null)
            {
                // This compares exact types, so subclasses of DefaultModel take this branch. The
                // else-if below is reached only when the type is exactly DefaultModel, so its `is`
                // test always passes there.
                if (this.GetSetObjIBaseModel.GetType() != typeof(DefaultModel))
                {

                    this.GetSetObjIBaseModel.UpdateTranslations();
                    oldButtonActionBaseModel.UpdateTranslations();
                }
                else if (this.GetSetObjIBaseModel is DefaultModel)
                {
                    // A DefaultModel needs the selected button's action name to rebuild its text.
                    // The saved copy is updated only if it is also a DefaultModel, since `as`
                    // yields null otherwise.
                    string selectedDefaultButtonname = ((AvaT1RefreshVM)DataContext).GetAvaT1Refresh.ButtonActionName;
                    (this.GetSetObjIBaseModel as DefaultModel).UpdateTranslations(selectedDefaultButtonname);
                    (oldButtonActionBaseModel as DefaultModel)?.UpdateTranslations(selectedDefaultButtonname);
                }
            }

           
            objAvaT1RefreshVM.AddDragHereText();

            foreach (AvaT1RefreshOnBoardMemory tempProfile in this.objAvaT1RefreshVM.GetAvaT1Refresh.AvaT1RefreshOnBoardMemoryList)
            {
                tempProfile.Profile.UpdateTranslations();
            }
        }

        /// <summary>
        /// Builds the plugin from scratch. The order matters: ContainerLoader.Init registers types
        /// before InitializeViews resolves from the container, the view model exists before the
        /// DataContexts are set, and LoadButtonGroups runs before the top view is shown. Only at
        /// the end does the main worker start.
        /// </summary>
        public void InitializePlugin()
        {
            _keyboardFunctionCommon = new Ixtelin.Synapse3.ButtonAssignment.KeyboardFunctionCommon(EnableCancelSaveButton, DisableCancelSaveButton);
            container = new Unity.UnityContainer();
            containerLoader = new ContainerLoader(container);

            containerLoader.Init();
            _isLoading = true;

            selectedTabIndexInitialized = false;
            // These static lists hold onboard-memory state shared outside this control, so they
            // are emptied for the new session.
            UtilityFunctions.OBMProcessingProfilesIds.Clear();
            UtilityFunctions.OBMErrorsInfoList.Clear();
            isBackForward = -1;
            isMouseUp = false;
            isMouseDown = false;
            lastSelectedButtonModel = null;

            objAvaT1RefreshVM = new AvaT1RefreshVM(this, memoryIcon, container);
            objLightPacks = new List<LightingEffects>();
            // The device event client is a singleton, and each call here adds another subscription
            // for every listed event.
            dec = DeviceEventsClient.getInstance();
            dec.OnProfileChanged += new DeviceEventsClient.OnProfileSwitch(this.Dec_OnProfileChanged);
            dec.OnEventResetOnboardMemChanged += new DeviceEventsClient.OnEventResetOnboardMem(this.Dec_OnEventResetOnboardMemChanged);
            dec.OnEventLoadingOnboardMemCompleted += new DeviceEventsClient.OnEventLoadingOnboardMemCompletedEvent(this.Dec_OnEventLoadingOnboardMemCompleted);
            dec.OnEventSetProfileChanged += new DeviceEventsClient.OnEventSetProfile(Dec_OnEventSetProfileChanged);
            dec.OnEventRenameProfileChanged += new DeviceEventsClient.OnEventRenameProfile(Dec_OnEventRenameProfileChanged);
            dec.OnEventDeleteProfileChanged += new DeviceEventsClient.OnEventDeleteProfile(Dec_OnEventDeleteProfileChanged);
            dec.OnEventAddProfileChanged += new DeviceEventsClient.OnEventAddProfile(Dec_OnEventAddProfileChanged);
            dec.OnEventSetDpiStagesChanged += new DeviceEventsClient.OnEventSetDpiStages(Dec_OnEventSetDpiStagesChanged);
            dec.OnEventSetDpiChanged += new DeviceEventsClient.OnEventSetDpi(Dec_OnEventSetDpiChanged);
            dec.OnEventSetMappingsChanged += new DeviceEventsClient.OnEventSetMappings(Dec_OnEventSetMappingsChanged);
            this.DataContext = objAvaT1RefreshVM;
            converter = new BrushConverter();
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            objProfileControllerClient = new ProfileControllerClient();
            objAvaT1RefreshTopViewControl = new AvaT1RefreshTopViewControl();
            objMappingClient = new MappingClient();
            objKeyMappingList = new Mappings();
            objMacroClient = new MacroClient();
            IsFromRemap = false;
            objLocalMouseModel = new TurboModeModel();
            objLocalKeyboardModel = new TurboModeModel();
            objOnBoardMemClient = new OnBoardMemClient();
            _swapMouseButtonsClient = new SwapMouseButtonsClient();
            _keyLib = new KeyboardKeysClient();
            _keyHelper = new KeyHelper();
            _defaultMappingsClient = new DefaultMappingClient();
            effectsClient = new Ixtelin.Synapse3.Common.LightingEffectsClient();

            LoadButtonGroups();
            
            // The top view shares this control's view model, so changes made in either are seen by
            // both.
            this.PluginViewContent.Content = objAvaT1RefreshTopViewControl;
            objAvaT1RefreshTopViewControl.DataContext = objAvaT1RefreshVM;
            // Runs outside the try below, so resolution failures in InitializeViews propagate to
            // the caller rather than being logged.
            InitializeViews();
            try
            {
                LoadValue();

                Grid bottomProductCover = UtilityFunctions.FindElementByName<Grid>(System.Windows.Application.Current.MainWindow, "bottomProductCover");
                bottomProductCover.Margin = new Thickness(0, 0, 0, 0);
            }
            catch (Exception ex)
            {
                // A failure in LoadValue or in adjusting the main window's bottom cover is logged
                // with the device name, and setup continues.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }


            UtilityFunctions.runAnimationForDpiStages += new EventHandler(UtilityFunctions_runAnimationForDpiStages);
            UtilityFunctions.runAnimationForDpi += UtilityFunctions_runAnimationForDpi;

            // Runs on every property change but acts only while UpdateBindings is true. Resetting
            // the flag afterwards makes each request rebind once: key status is reloaded for the
            // profile's dual mode and the assignments are rebound.
            objAvaT1RefreshVM.PropertyChanged += (sender, e) =>
            {
                if (((AvaT1RefreshVM)sender).UpdateBindings)
                {
                    if (objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode)
                    {
                        LoadKeysStatus(true);
                    }
                    else
                    {
                        LoadKeysStatus(false);
                    }

                    objAvaT1RefreshTopViewControl.AssignmentBinding();
                    objAvaT1RefreshVM.UpdateBindings = false;
                }
            };
            UtilityFunctions.LanguageChange += new Action(UtilityFunctions_LanguageChanged);
            UtilityFunctions.ThemeChange += new Action<SynapseUiTheme>(UtilityFunctions_ThemeChange);
            worker.RunWorkerAsync();
            customizeTabBusyAnimation.Visibility = Visibility.Visible;
            performanceTabBusyAnimation.Visibility = Visibility.Visible;
            // The host calls this before leaving the plugin; a true result means the user chose
            // Cancel and navigation should stop.
            UtilityFunctions.SetCurrentPluginCallBack(CallBackType.DirtyChangeHandling, (func) =>
            {
                return CheckForDirtyChange();
            });
        }


        /// <summary>
        /// The "deviceInfo" override must match the calibration view model's constructor parameter
        /// name, or Unity cannot supply the current device. OnLoad runs after the DataContext is
        /// assigned. All four tabs' battery indicators share one battery view model, loaded once
        /// for the current device.
        /// </summary>
        private void InitializeViews()
        {
            Ixtelin.Synapse3.CalibrationControl.Orca5.Orca5CalibrationView orca5CalibrationView = container.Resolve<Ixtelin.Synapse3.CalibrationControl.Orca5.Orca5CalibrationView>();
            objAvaT1RefreshVM.Orca5CalibrationVM = container.Resolve<Ixtelin.Synapse3.CalibrationControlVM.Orca5.Orca5CalibrationViewModel>(new Unity.Resolution.ParameterOverride("deviceInfo", ApplicationSetting.GetApplicationSettingInstance().CurrentDevice));
            orca5CalibrationView.DataContext = objAvaT1RefreshVM.Orca5CalibrationVM;
            this.CalibrationControl.Content = orca5CalibrationView;
            objAvaT1RefreshVM.Orca5CalibrationVM.OnLoad();
            objAvaT1RefreshVM.BatteryViewModel = container.Resolve<Ixtelin.Synapse3.BatteryIndicatorViewModel.NewBatteryIndicatorViewModel>();
            this.BatteryCustom.DataContext = objAvaT1RefreshVM.BatteryViewModel;
            this.BatteryPerformance.DataContext = objAvaT1RefreshVM.BatteryViewModel;
            this.BatteryCalibration.DataContext = objAvaT1RefreshVM.BatteryViewModel;
            this.BatteryPower.DataContext = objAvaT1RefreshVM.BatteryViewModel;
            objAvaT1RefreshVM.BatteryViewModel.LoadBatteryDetails(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        /// <summary>
        /// Returns true only when the button assignment differs from the saved copy and the user
        /// answers "Cancel" to the save prompt. Any other answer, or an unchanged assignment, gives
        /// false, and an unchanged assignment shows no prompt at all.
        /// </summary>
        private bool CheckForDirtyChange()
        {
            bool isCancelled = false;
            if (Ixtelin.Synapse3.ButtonAssignmentFunctionHelper.ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(this.getSetObjIBaseModel, this.oldButtonActionBaseModel))
            {
                string msg = ShowSaveRemappedWindow();
                if (msg == "Cancel")
                {
                    isCancelled = true;
                }
                else
                {
                    isCancelled = false;
                }
            }
            return isCancelled;
        }

        private void WorkerPower_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("power worker thread completed");
            // Hides the power tab's busy animation even when the worker was cancelled.
            this.powerTabBusyAnimation.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Assigns the scroll-wheel light DataContext on the UI thread, then loads the light
        /// controls for the current device on the worker thread.
        /// </summary>
        private void WorkerPower_DoWork(object sender, DoWorkEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("power worker thread started");
            this.Dispatcher.Invoke(() =>
            {
                if (this.objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile == null)
                {
                    // This return leaves only the dispatched lambda. The worker still goes on to
                    // the cancellation check and the SetAndLoadDevice calls.
                    return;
                }
                this.BlinkScrollWheelLightControl.DataContext = this.objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.GetSetBlinkScrollWheelLight;
            });

            if (workerPower.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            this.BlinkScrollWheelLightControl.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            this.LowPowerModeEffects.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        private void WorkerCalibration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("calibration worker thread completed");
        }

        /// <summary>
        /// Only logs and honours a pending cancellation. Its completion handler only logs too.
        /// </summary>
        private void WorkerCalibration_DoWork(object sender, DoWorkEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("calibration worker thread started");

            if (workerCalibration.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Hooks the view-model and dirty-change handlers on the UI thread, then loads the
        /// sensitivity stages and polling rates on the worker thread, checking for cancellation
        /// before each step.
        /// </summary>
        private void WorkerPerformance_DoWork(object sender, DoWorkEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("performance worker thread started");
            this.Dispatcher.Invoke(() =>
            {
                // Setting e.Cancel and returning here exits only the lambda, which is why the
                // check is repeated right after Invoke returns.
                if (workerPerformance.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                objAvaT1RefreshVM.GetAvaT1Refresh.PropertyChanged += new PropertyChangedEventHandler(GetAvaT1Refresh_PropertyChanged);
                objAvaT1RefreshTopViewControl.CheckDirtyChanges += new AvaT1RefreshTopViewControl.CheckDirtyChangesEvent(ObjAvaT1RefreshTopViewControl_CheckDirtyChanges);
            });

            if (workerPerformance.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            // For a cancellation requested during the handler hookup, the check above stops the
            // worker before this load begins.
            objAvaT1RefreshVM.LoadNewMouseSensitivityStage();

            if (workerPerformance.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            this.PollingControl.LoadPollingRateList();
        }
    }
}
