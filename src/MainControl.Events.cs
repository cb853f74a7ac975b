/*
 * Drives the main device control's lifecycle and its responses to background and device events. On
 * load, the customize worker loads profiles, mappings and key status off the UI thread; when it
 * finishes without being cancelled, it starts the performance, calibration and power workers.
 * Device callbacks are filtered by product ID and marshalled to the UI thread, where they set the
 * customize tab's busy animation and error icon. The shared
 * UtilityFunctions.profileNamesForErrorMsg list feeds the error tooltip. Loaded subscribes the
 * handlers, and Unloaded cancels the workers; on a normal unload it also unsubscribes every
 * handler, disposes the service clients and clears the data contexts.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Contract.Common;
using Contract.SwapMouseButtonsLib;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;

#endregion

namespace Ixtelin.AvaT1Refresh.UI
{
    /// <summary>
    ///     Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Events
        /// <summary>
        /// The busy animation is hidden before the cancellation check, so it clears even when the
        /// load was cancelled. Only an uncancelled run rebinds the top view and starts the other
        /// three workers, which therefore always wait for profile loading. RunWorkerAsync throws if
        /// a worker is still busy; that exception is only logged, and any worker after it in this
        /// sequence is not started.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                // Returning here keeps an unload that cancelled the customize worker from starting
                // more background work.
                if (e.Cancelled) { return;}
                objAvaT1RefreshTopViewControl.AssignmentBinding();
                RzLogger.UIPerformanceTimeLog("Customize worker thread completed");
                workerPerformance.RunWorkerAsync();
                workerCalibration.RunWorkerAsync();
                workerPower.RunWorkerAsync();
            }
            catch (Exception exp)
            {
                RzLogger.WriteLine("Exception:" + exp);
            }
        }
        /// <summary>
        /// Uses Collapsed rather than Hidden, so the animation also gives up its layout space.
        /// </summary>
        private void WorkerPerformance_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("performance worker thread completed");
            performanceTabBusyAnimation.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Runs on the worker thread. Cancellation is checked after each of the two longer loads,
        /// and the work that touches UI elements is sent to the dispatcher at the end. Exceptions
        /// are logged and swallowed, so the completed handler still sees a normal, uncancelled
        /// finish.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                RzLogger.UIPerformanceTimeLog("Customize worker thread started");
                LoadProfiles();
                // Setting e.Cancel makes e.Cancelled true in Worker_RunWorkerCompleted, which then
                // skips the binding and the follow-up workers.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // With no selected profile the method returns without cancelling, so the completed
                // handler still rebinds and starts the other workers.
                if (objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile == null) { return; }
                // The selected profile's device profile becomes the application-wide active
                // profile before the mappings and key status are loaded.
                ApplicationSetting._instance.ActiveProfile = objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.DeviceProfile;
                objLightPacks = effectsClient.LoadLightPacsSync();
                
                // The worker does not wait for this task, so _defaultMappings may be assigned
                // after the rest of this method, and the dispatcher block, have already run.
                Task.Run(async () =>
                {
                    await SetDefaultMappings();
                });
                
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                LoadMappings();
                // Invoke blocks the worker until the UI thread has run all three calls, so the
                // worker completes only after the key status is loaded. SupportBothHand runs
                // before SetIsRightHanded, which returns early unless both hands are supported.
                Dispatcher.Invoke(() =>
                {
                    SupportBothHand();
                    SetIsRightHanded();
                    LoadKeysStatus(objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode);
                });
            }
            catch (Exception exp)
            {
                RzLogger.WriteLine("Exception:" + exp);
            }

        }
        /// <summary>
        /// Replaces objKeyMappingList with the mappings stored for the current device handle.
        /// </summary>
        private void LoadMappings()
        {
            objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
        }

        /// <summary>
        /// Rebinding the top view's assignments refreshes them after a theme change.
        /// </summary>
        void UtilityFunctions_ThemeChange(SynapseUiTheme obj)
        {
            objAvaT1RefreshTopViewControl.AssignmentBinding();
        }
        /// <summary>
        /// Called by MouseUseControl with the new handedness; true is stored as IsRightHanded. It
        /// clears the last selected button, reloads key status for the profile's dual mode,
        /// rebinds, sends the new handedness to the swap-buttons service, and then closes any open
        /// button popups.
        /// </summary>
        private void SetMouseUseModeChanged(bool mode)
        {
            lastSelectedButtonModel = null;
            objAvaT1RefreshVM.GetAvaT1Refresh.IsRightHanded = mode;
            // Both branches amount to passing SelectedProfile.IsDualMode to LoadKeysStatus.
            if (objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode)
                LoadKeysStatus(true);
            else
                LoadKeysStatus(false);
            objAvaT1RefreshTopViewControl.AssignmentBinding();
            // The request carries the converted current device and the handedness just stored on
            // the view model.
            SwapMouseButtons swapMouseButtons = new SwapMouseButtons();
            swapMouseButtons.Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            swapMouseButtons.RightHandedMouse = objAvaT1RefreshVM.GetAvaT1Refresh.IsRightHanded;
            _swapMouseButtonsClient.Set(swapMouseButtons);
            //Close PopUp menus if open
            if ((DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible)
            {
                (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible = false;
                
                // The visibility flag is cleared before this call, so the call receives the
                // already-false state of the button list.
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible, null, 227);
            }
            // This check is independent of the one above, so both popups are closed when both are
            // open.
            if ((DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible)
            {
                (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible = false;

                UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible, null, 227);
            }
        }

        /// <summary>
        /// Device callback for a DPI write. Events for any other product ID are ignored; because
        /// the match is by product ID, a second connected device of the same product also passes.
        /// On success, pending error names are cleared and both indicators are hidden. On failure,
        /// the busy animation is hidden and the error tooltip is shown. Exceptions inside the UI
        /// update are swallowed.
        /// </summary>
        private void Dec_OnEventSetDpiChanged(Device device, int index, Guid guid, bool success)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }
            // Invoke blocks the callback's thread until the UI update has finished.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (success)
                    {
                        UtilityFunctions.profileNamesForErrorMsg.Clear();
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;                        
                        ShowOBMErrorTooltip();
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Same filter and success/failure handling as the DPI callback, applied to a mappings
        /// write. The mapping argument is not used here.
        /// </summary>
        private void Dec_OnEventSetMappingsChanged(Device device, int index, Guid guid, Contract.MappingsLib.Mappings mapping, bool success)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (success)
                    {
                        UtilityFunctions.profileNamesForErrorMsg.Clear();
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;                        
                        ShowOBMErrorTooltip();
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Records the selected profile's ID as being processed, then shows the busy animation. The
        /// ID is added on the raising thread, outside the dispatcher call, so it is recorded before
        /// the animation appears.
        /// </summary>
        void UtilityFunctions_runAnimationForDpi(object sender, EventArgs e)
        {
            UtilityFunctions.OBMProcessingProfilesIds.Add(objAvaT1RefreshVM.SelectedProfile.DeviceProfile.ProfileId);

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                customizeTabBusyAnimation.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// Same handling as the DPI callback, applied to a DPI stages write.
        /// </summary>
        private void Dec_OnEventSetDpiStagesChanged(Device device, int index, Guid guid, bool success)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (success)
                    {
                        UtilityFunctions.profileNamesForErrorMsg.Clear();
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;                        
                        ShowOBMErrorTooltip();
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Same as the DPI animation handler: the profile ID is recorded before the busy animation
        /// is shown.
        /// </summary>
        void UtilityFunctions_runAnimationForDpiStages(object sender, EventArgs e)
        {
            UtilityFunctions.OBMProcessingProfilesIds.Add(objAvaT1RefreshVM.SelectedProfile.DeviceProfile.ProfileId);

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                customizeTabBusyAnimation.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// Same handling as the DPI callback, applied to adding a profile.
        /// </summary>
        private void Dec_OnEventAddProfileChanged(Device device, int index, Guid guid, bool success)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (success)
                    {
                        UtilityFunctions.profileNamesForErrorMsg.Clear();
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;                        
                        ShowOBMErrorTooltip();
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Same handling as the DPI callback, applied to deleting a profile.
        /// </summary>
        private void Dec_OnEventDeleteProfileChanged(Device device, int index, Guid guid, bool success)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (success)
                    {
                        UtilityFunctions.profileNamesForErrorMsg.Clear();
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;                        
                        ShowOBMErrorTooltip();
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Same handling as the DPI callback, applied to a rename. Unlike the earlier callbacks, it
        /// receives no index.
        /// </summary>
        private void Dec_OnEventRenameProfileChanged(Device device, Guid guid, bool success)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (success)
                    {
                        UtilityFunctions.profileNamesForErrorMsg.Clear();
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        ShowOBMErrorTooltip();
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Same handling as the rename callback, applied to setting the active profile.
        /// </summary>
        private void Dec_OnEventSetProfileChanged(Device device, Guid guid, bool success)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (success)
                    {
                        UtilityFunctions.profileNamesForErrorMsg.Clear();
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                        customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Hidden;                        
                        ShowOBMErrorTooltip();
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Handles both success and failure of an onboard memory reset, since success is never
        /// read. BeginInvoke queues the reload without blocking the device callback.
        /// </summary>
        void Dec_OnEventResetOnboardMemChanged(Device device, bool success)
        {
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                this.Dispatcher.BeginInvoke(new Action(async () =>
                {
                    // The profile list is reloaded first, so the active profile returned next can
                    // be found by name in the selector.
                    ReloadProfiles();
                    // The active profile is read back from the profile service rather than from
                    // the view model.
                    Contract.Common.Profile objProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(device.Handle);
                    (DataContext as Synapse3.Advanced.ViewModel.AvaT1RefreshVM).GetAvaT1Refresh.IsCallFromUI = false;
                    // IsCallFromUI is false only around this call, so the selection is marked as
                    // not coming from the user. The flag is set back to true afterwards.
                    custProfile.SetProfile(objProfile.Name);
                    (DataContext as Synapse3.Advanced.ViewModel.AvaT1RefreshVM).GetAvaT1Refresh.IsCallFromUI = true;
                }));
            }
        }


        /// <summary>
        /// After onboard memory finishes loading for the current product, the busy animation is
        /// hidden and the profiles are reloaded on the UI thread.
        /// </summary>
        void Dec_OnEventLoadingOnboardMemCompleted(Device device)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                LoadProfiles();
            }));
        }

        /// <summary>
        /// Shows the error icon and builds the tooltip from the pending profile names; for example,
        /// names A and B give "Not stored on the mouse: A, B". An empty list leaves nothing after
        /// the colon. Success callbacks clear this list.
        /// </summary>
        public void ShowOBMErrorTooltip()
        {
            customizeTabErrorIcon.Visibility = Visibility.Visible;
            customizeTabErrorIconToolTip.Content = "Not stored on the mouse: " + string.Join(", ", UtilityFunctions.profileNamesForErrorMsg);
        }
        /// <summary>
        /// Stores the default mappings for the current device handle once the client call
        /// completes.
        /// </summary>
        private async Task SetDefaultMappings()
        {
            _defaultMappings = await _defaultMappingsClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
        }
        /// <summary>
        /// Does nothing without a selected profile or when the device does not support both hands.
        /// A null reply from the service leaves the current handedness unchanged. Otherwise the
        /// stored value is copied into the view model and pushed to MouseUseControl, so the control
        /// and the model agree.
        /// </summary>
        private void SetIsRightHanded()
        {
            if (objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile == null) { return; }
            if (!IsSupportBothHand()) { return; }
            SwapMouseButtons objSwapMouseButtons = _swapMouseButtonsClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
            if (objSwapMouseButtons != null)
            {
                objAvaT1RefreshVM.GetAvaT1Refresh.IsRightHanded = objSwapMouseButtons.RightHandedMouse;
                MouseUseControl.SetMouseUseValue(objAvaT1RefreshVM.GetAvaT1Refresh.IsRightHanded);
            }
        }
        /// <summary>
        /// The container unload and all four worker cancellations happen on every unload. When the
        /// high-contrast flag is set, the flag is consumed and nothing else is torn down; the
        /// handlers stay subscribed, which is why Loaded removes each handler before adding it.
        /// </summary>
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            containerLoader.Unload();
            // CancelAsync only raises CancellationPending; Worker_DoWork checks it after loading
            // profiles and again before loading mappings.
            worker.CancelAsync();
            workerPerformance.CancelAsync();
            workerCalibration.CancelAsync();
            workerPower.CancelAsync();
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
            }
            else
            {
                // Each first-load popup that is still open is dismissed, and its flag is persisted
                // through UpdateSetting so it is not shown again.
                if (popUpIxtelinHypershift.Visibility == Visibility.Visible)
                {
                    popUpIxtelinHypershift.Visibility = Visibility.Hidden;
                    animationIxtelinHypershift.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }
                if (popUpHybridStorage.Visibility == Visibility.Visible)
                {
                    popUpHybridStorage.Visibility = Visibility.Hidden;
                    animationHybridStorage.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }

                if (popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    popUpFirstLoad.Visibility = Visibility.Collapsed;
                    animationOnBoard.Visibility = Visibility.Hidden;                    
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }

                selectedTabIndexInitialized = true;
                tbPluginSubMenu.SelectedIndex = -1;

                //Close PopUp menus if open
                if ((DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible)
                {
                    (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible = false;
                    
                    // Unlike SetMouseUseModeChanged, this passes rectDummyButtonList instead of
                    // null.
                    UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible, rectDummyButtonList, 227);
                }
                if ((DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible)
                {
                    (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible = false;

                    UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonListVisible, (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.IsButtonActionVisible, rectDummyButtonList, 227);
                }

                // Also closes the onboard memory and macros panels and may persist the first-load
                // flag.
                CloseOBMPanel();

                customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                customizeTabErrorIcon.Visibility = Visibility.Collapsed;

                // Clearing both models means CustProfile_InvokeProfileActions finds no pending
                // assignment change afterwards.
                getSetObjIBaseModel = null;
                oldButtonActionBaseModel = null;
                btnDualModeToggle.IsChecked = false;
                // Removing a newly created delegate works because delegate removal matches on
                // target and method, not on the delegate instance.
                UtilityFunctions.LanguageChange -= new Action(UtilityFunctions_LanguageChanged);
                UtilityFunctions.runAnimationForDpiStages -= new EventHandler(UtilityFunctions_runAnimationForDpiStages);
                UtilityFunctions.runAnimationForDpi -= new EventHandler(UtilityFunctions_runAnimationForDpi);
                objAvaT1RefreshTopViewControl.CheckDirtyChanges -= new Synapse3.AvaT1Refresh.AvaT1RefreshTopViewControl.CheckDirtyChangesEvent(ObjAvaT1RefreshTopViewControl_CheckDirtyChanges);
                MouseUseControl.SetMouseUseMode -= new Ixtelin.Synapse3.MouseUseControl.MouseUseControl.SetMouseUseModeEvent(SetMouseUseModeChanged);
                custProfile.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                custProfile.ResetProfile -= new Action<bool>(ResetProfile);
                custProfile.InvokeProfileActions -= new ProfileDetails.ProfileActionsDelegate(CustProfile_InvokeProfileActions);

                UtilityFunctions.RemoveCurrentPluginCallBack();
                ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= PlugedDevices_CollectionChanged;

                // The device event handlers are removed before the clients below are disposed, so
                // no callback such as ResetOnboardMem reaches a disposed or null client.
                if (dec != null)
                {
                    dec.OnProfileChanged -= Dec_OnProfileChanged;
                    dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;
                    dec.OnEventLoadingOnboardMemCompleted -= Dec_OnEventLoadingOnboardMemCompleted;
                    dec.OnEventSetProfileChanged -= Dec_OnEventSetProfileChanged;
                    dec.OnEventRenameProfileChanged -= Dec_OnEventRenameProfileChanged;
                    dec.OnEventDeleteProfileChanged -= Dec_OnEventDeleteProfileChanged;
                    dec.OnEventAddProfileChanged -= Dec_OnEventAddProfileChanged;
                    dec.OnEventSetDpiStagesChanged -= Dec_OnEventSetDpiStagesChanged;
                    dec.OnEventSetDpiChanged -= Dec_OnEventSetDpiChanged;
                    dec.OnEventSetMappingsChanged -= Dec_OnEventSetMappingsChanged;
                }

                UtilityFunctions.ThemeChange -= UtilityFunctions_ThemeChange;
                RemoveHooks();
                bCustomizeTab = false;
                bPerformanceTab = false;
                bLightingTab = false;
                bPowerTab = false;

                // Each client is disposed and then set to null; the null-conditional calls let
                // this run even when a client was never created.
                objProfileControllerClient?.Dispose();
                objProfileControllerClient = null;

                objMacroClient?.Dispose();
                objMacroClient = null;

                objMappingClient?.Dispose();
                objMappingClient = null;

                objOnBoardMemClient?.Dispose();
                objOnBoardMemClient = null;

                _swapMouseButtonsClient?.Dispose();
                _swapMouseButtonsClient = null;

                _defaultMappingsClient?.Dispose();
                _defaultMappingsClient = null;

                _keyLib?.Dispose();
                _keyLib = null;

                _keyHelper?.Dispose();
                _keyHelper = null;

                effectsClient?.Dispose();
                effectsClient = null;

                btnGroupListJson = string.Empty;
                objAvaT1RefreshVM?.Unload();
                PluginViewContent.Content = null;

                // Once DataContext is null, PlugedDevices_CollectionChanged returns immediately if
                // it is still reached.
                objAvaT1RefreshTopViewControl.DataContext = null;
                this.DataContext = null;
            }
        }

        /// <summary>
        /// If the onboard memory panel is open, it is collapsed to zero width, and an open
        /// first-load popup is dismissed and its flag persisted. If the bottom expander icon is
        /// showing, the icons are swapped back and the macros list is collapsed to zero height.
        /// </summary>
        private void CloseOBMPanel()
        {            
            if (onBoardMemPanel.Visibility == Visibility.Visible)
            {
                if (popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    popUpFirstLoad.Visibility = Visibility.Collapsed;
                    animationOnBoard.Visibility = Visibility.Hidden;                   
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }
                onBoardMemPanel.Width = 0;
                onBoardMemPanel.Visibility = Visibility.Collapsed;
            }
            if (expanderIconBottom.Visibility == Visibility.Visible)
            {
                expanderIconTop.Visibility = Visibility.Visible;
                expanderIconBottom.Visibility = Visibility.Collapsed;
                macrosListPanel.Height = 0;
                macrosListPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The tab grid is sized to the main panel's height minus 48; for example, a height of 700
        /// gives 652.
        /// </summary>
        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            TabMainGrid.Height = MainPanel.ActualHeight - 48;
            if (ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad)
            {
                popUpIxtelinHypershift.Visibility = Visibility.Visible;
                animationIxtelinHypershift.Visibility = Visibility.Visible;
            }
            // A high contrast theme switch unloads without removing these handlers, so each is
            // removed before it is added and the reload does not subscribe twice.
            MouseUseControl.SetMouseUseMode -= SetMouseUseModeChanged;
            MouseUseControl.SetMouseUseMode += SetMouseUseModeChanged;
            custProfile.ReloadProfiles -= ReloadProfiles;
            custProfile.ReloadProfiles += ReloadProfiles;
            custProfile.ResetProfile -= ResetProfile;
            custProfile.ResetProfile += ResetProfile;
            custProfile.InvokeProfileActions -= CustProfile_InvokeProfileActions;
            custProfile.InvokeProfileActions += CustProfile_InvokeProfileActions;
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= PlugedDevices_CollectionChanged;
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged += PlugedDevices_CollectionChanged;

            // _isLoading is cleared only after the handlers are attached.
            _isLoading = false;
        }
        #endregion

        /// <summary>
        /// Returns true only when the button assignment has changed and the user picks "Cancel" in
        /// the save dialog. With no change, no dialog is shown and the result is false. The caller
        /// presumably uses true to stop the profile action.
        /// </summary>
        private bool CustProfile_InvokeProfileActions()
        {
            bool isCancel = false;
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                string result = ShowSaveRemappedWindow();
                if (result == "Cancel")
                {
                    isCancel = true;
                }
            }
            return isCancel;
        }

        /// <summary>
        /// On an Add, key status and assignments are refreshed if any button is marked as an
        /// inter-device button that is not connected. On any other action, such as Remove or Reset,
        /// they are refreshed if any button has an InterdeviceModel assignment. Each branch returns
        /// at the first match, so the refresh runs at most once per event.
        /// </summary>
        private void PlugedDevices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (DataContext == null)
            {
                return;
            }
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (ButtonGroup btnGrp in (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.SelectedProfile.GetSetButtonGroup)
                {
                    foreach (ButtonModel Btn in btnGrp.ButtonList)
                    {
                        if (Btn.IsInterDeviceNotConnected)
                        {
                            LoadKeysStatus(objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode);
                            objAvaT1RefreshTopViewControl.AssignmentBinding();
                            return;
                        }
                    }
                }
            }
                
            else
            {
                foreach (ButtonGroup btnGrp in (DataContext as AvaT1RefreshVM).GetAvaT1Refresh.SelectedProfile.GetSetButtonGroup)
                {
                    foreach (ButtonModel Btn in btnGrp.ButtonList)
                    {
                        if (Btn.ButtonAssignmentModel is InterdeviceModel)
                        {
                            LoadKeysStatus(objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode);
                            objAvaT1RefreshTopViewControl.AssignmentBinding();
                            return;
                        }
                    }
                }
            }
        }

        #region Methods

        
        /// <summary>
        /// Skipped in basic mode. Otherwise, profiles the service returns that are not already in
        /// the view model's list are wrapped and added, and the list is then replaced with a copy
        /// sorted by local name. Except uses Profile equality and set semantics, so duplicates in
        /// the service result are added once. Profiles the service no longer returns are not
        /// removed here.
        /// </summary>
        private void ReloadProfiles()
        {
            if (!ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
            {
                objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                var newProfiles = objProfileList.Except(objAvaT1RefreshVM.GetProfileList.Select(x => x.DeviceProfile)).ToList();
                foreach (Contract.Common.Profile objProfile in newProfiles)
                {
                    AvaT1RefreshProfile tProfile = new AvaT1RefreshProfile
                    {
                        DeviceProfile = objProfile,
                        ProfileNameLocal = objProfile.Name,
                    };
                    objAvaT1RefreshVM.GetAvaT1Refresh.GetProfileList.Add(tProfile);
                }
                // Assigning a new collection, rather than sorting in place, gives the bound list a
                // fresh sorted instance.
                objAvaT1RefreshVM.GetProfileList = new ObservableCollection<AvaT1RefreshProfile>(objAvaT1RefreshVM.GetAvaT1Refresh.GetProfileList.OrderBy(o => o.ProfileNameLocal));
            }
        }


        /// <summary>
        /// A click on the macros header only delegates to SetComponentsVisibility.
        /// </summary>
        private void macrosGridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SetComponentsVisibility();
        }
        #endregion
    }
}
