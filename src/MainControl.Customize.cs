/*
 * Drives the customize tab's editing cycle. LoadProfiles fills the profiles and on-board slots
 * from the profile service, a profile selection loads its mappings, and LoadKeysStatus copies each
 * button's stored function and text onto it. Naming a button in the model opens it in the
 * assignment panel, which edits one model against a snapshot of the stored pair, so Save and
 * Cancel are enabled only while the two differ. Saving encodes the model as pipe-separated text,
 * writes it through the mapping client and reloads from the service. Unsaved edits raise a prompt
 * that blocks in a nested dispatcher frame until one of its buttons answers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Contract.Common;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Advanced.Model;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.AvaT1Refresh.UI
{
    /// <summary>
    /// The customize tab's assignments: loading the profiles and each button's stored pair (the
    /// function's localized name and the assignment text), opening a button, editing, saving
    /// through the mapping client, and the unsaved-changes prompt.
    /// </summary>
    public partial class MainControl
    {
        /// <summary>The resource keys of the 15 functions, in the order the function list shows them.</summary>
        private static readonly string[] functionKeys = { "Function_DEFAULT", "Function_MOUSE_FUNCTION", "Function_KEYBOARD_FUNCTION", "Function_Text", "Function_SENSITIVITY", "Function_INTERDEVICE", "Function_MACRO", "Function_SWITCH_PROFILE", "Function_Switch", "Function_LAUNCH_PROGRAM", "Function_MULTIMEDIA", "Function_WINDOWS_8_CHARMS", "Function_WINDOWS_SHORTCUTS", "Function_DISABLE", "Function_IXTELIN_HYPERSHIFT" };

        /// <summary>
        /// True only while RestoreStoredAssignment sets the function list's selection in code, so
        /// that ButtonAssignmentSubList_SelectionChanged ignores that change instead of treating it
        /// as the user's pick.
        /// </summary>
        private bool isOpeningButton;
        /// <summary>
        /// The frame that ShowSaveRemappedWindow pushes and CloseSaveRemappedWindow ends; the
        /// popup's handlers store their answer in the choice field before ending it.
        /// </summary>
        private DispatcherFrame dirtyChangesFrame;
        private string dirtyChangesChoice;

        /// <summary>
        /// The model being edited. Setting it also shows the host's editor for it: the host's own
        /// control for launch programs and text, its data template for the other models.
        /// </summary>
        public IBaseModel GetSetObjIBaseModel
        {
            get { return getSetObjIBaseModel; }
            set
            {
                getSetObjIBaseModel = value;
                if (ButtonAssignmentContent != null)
                {
                    // A null value matches neither type test and ends up as null content, which
                    // clears the editor when the panel closes.
                    ButtonAssignmentContent.Content = value is LaunchProgramsModel ? new LaunchProgram { DataContext = value } : value is TextFunctionModel ? new TextFunction { DataContext = value } : (object)value;
                    // UpdateAssignmentUI attaches no handler to these two models, so their editors' edits are followed here.
                    if (ButtonAssignmentContent.Content is UserControl)
                    {
                        ((INotifyPropertyChanged)value).PropertyChanged += (sender, e) => ModelEdited();
                    }
                }
            }
        }

        private static string Localized(string key)
        {
            // Every key must exist in the application's merged resources, because a missing one
            // gives null and ToString then throws. The comparisons below all work on these
            // localized texts, so stored function names only match under the same strings.
            return Application.Current.TryFindResource(key).ToString();
        }

        private void LoadButtonGroups()
        {
            // Cached once; LoadProfiles parses it again for each profile, so no two profiles share
            // ButtonModel objects. It must have run before LoadProfiles.
            btnGroupListJson = AvaT1RefreshProfile.ButtonGroupsJson;
        }

        /// <summary>
        /// Runs on a worker: the device's profiles, sorted by name, each with its own buttons; the
        /// active one selected; the on-board slots, the empty ones with the "drag here" text.
        /// </summary>
        private void LoadProfiles()
        {
            int handle = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle;
            objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(handle);
            objCurrentSelectedProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(handle);
            // Profiles are sorted by name before they reach the list, so the view's order does not
            // depend on the service's order.
            List<AvaT1RefreshProfile> profiles = objProfileList.Select(p => new AvaT1RefreshProfile { DeviceProfile = p, ProfileNameLocal = p.Name, GetSetButtonGroup = AvaT1RefreshProfile.ReadButtonGroups(btnGroupListJson) }).OrderBy(p => p.ProfileNameLocal).ToList();
            // Without an on-board client, the list is empty and every slot gets an empty profile.
            List<Profile> onBoard = objOnBoardMemClient?.GetByDeviceHandle(handle) ?? new List<Profile>();
            // Invoke blocks the worker until the UI thread has applied the results, because the
            // bound collections belong to the UI thread.
            Dispatcher.Invoke(() =>
            {
                AvaT1RefreshModel model = objAvaT1RefreshVM.GetAvaT1Refresh;
                objAvaT1RefreshVM.GetProfileList = new ObservableCollection<AvaT1RefreshProfile>(profiles);
                // With IsCallFromUI off, GetAvaT1Refresh_PropertyChanged still loads the selected
                // profile's mappings but does not send SetActiveProfile back to the service for a
                // profile that is already active.
                model.IsCallFromUI = false;
                // If the active profile is not in the list, this gives null, and the property
                // handler then loads nothing.
                model.SelectedProfile = profiles.FirstOrDefault(p => p.DeviceProfile.ProfileId == objCurrentSelectedProfile.ProfileId);
                model.IsCallFromUI = true;
                // Slot n takes the profile whose id matches the n-th on-board entry. With
                // OnBoardSlotCount slots and two on-board entries, slots 0 and 1 can match, and
                // every later slot fails the count test and gets a new, empty profile.
                model.AvaT1RefreshOnBoardMemoryList = new ObservableCollection<AvaT1RefreshOnBoardMemory>(Enumerable.Range(0, AvaT1RefreshModel.OnBoardSlotCount).Select(slot => new AvaT1RefreshOnBoardMemory
                {
                    Slot = slot,
                    Profile = profiles.FirstOrDefault(p => slot < onBoard.Count && p.DeviceProfile.ProfileId == onBoard[slot].ProfileId) ?? new AvaT1RefreshProfile()
                }));
                // Runs after the slot list is in place, so that the empty slots it marks already
                // exist.
                objAvaT1RefreshVM.AddDragHereText();
            });
        }

        /// <summary>
        /// Puts each button's stored pair for the selected profile and the given layer onto the
        /// button (no stored pair is the default function), then refreshes the button list.
        /// </summary>
        private void LoadKeysStatus(bool isDualMode)
        {
            AvaT1RefreshProfile profile = objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile;
            foreach (ButtonModel button in profile.GetSetButtonGroup.SelectMany(g => g.ButtonList))
            {
                // A pair matches on profile, button and layer. If several match, the first one
                // wins, and a button without one falls back to the default function with an empty
                // value.
                Mapping stored = objKeyMappingList.FirstOrDefault(m => m.ProfileId == profile.DeviceProfile.ProfileId && m.ButtonKey == button.ButtonKey && m.IsHyperShift == isDualMode);
                button.FunctionName = stored != null ? stored.Function : Localized("Function_DEFAULT");
                button.AssignmentValue = stored != null ? stored.Assignment : string.Empty;
                // Only an interdevice function gets a model here, created for the same layer;
                // every other button is left with none.
                button.ButtonAssignmentModel = button.FunctionName == Localized("Function_INTERDEVICE") ? new InterdeviceModel(isDualMode) : null;
                // An interdevice assignment starts with the target's "ProductId|EditionId|".
                button.IsInterDeviceNotConnected = button.ButtonAssignmentModel != null
                    && !ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Any(d => button.AssignmentValue.StartsWith(d.Product_ID + "|" + d.Edition_ID + "|"));
            }
            // The list is refreshed after all buttons are updated, so the customized filter sees
            // the new function names.
            ShowButtonList();
        }

        /// <summary>The buttons in use, all of them or only those whose function is not the default.</summary>
        private void ShowButtonList()
        {
            AvaT1RefreshModel model = objAvaT1RefreshVM.GetAvaT1Refresh;
            // The filter item is compared by reference. ToList takes a snapshot, so the list
            // changes only when this method runs again.
            ButtonAssignmentList.ItemsSource = model.SelectedProfile.GetSetButtonGroup.SelectMany(g => g.ButtonList)
                .Where(b => model.ShowsButton(b) && (cmbButtonsFilter.SelectedItem != cmbItem_Customized || b.FunctionName != Localized("Function_DEFAULT"))).ToList();
        }

        /// <summary>Opens the button that the model names: focuses it, shows the panel and its stored pair.</summary>
        private void OpenButton()
        {
            AvaT1RefreshModel model = objAvaT1RefreshVM.GetAvaT1Refresh;
            // First throws unless ButtonActionName names a button of the selected profile, so that
            // name must come from the current profile's buttons.
            ButtonModel button = model.SelectedProfile.GetSetButtonGroup.SelectMany(g => g.ButtonList).First(b => b.ButtonKey == model.ButtonActionName);
            // Only one button is focused at a time; the previous one loses its bold state in the
            // top view.
            if (lastSelectedButtonModel != null)
            {
                lastSelectedButtonModel.IsFocused = false;
            }
            button.IsFocused = true;
            lastSelectedButtonModel = button;
            model.IsButtonActionVisible = true;
            UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, true, model.IsButtonListVisible, model.IsButtonActionVisible, rectDummyButtonList, 227);
            // The list is rebuilt from the same resources as the stored names, so the button's
            // FunctionName string can be selected in it.
            ButtonAssignmentFunctions.ItemsSource = functionKeys.Select(Localized).ToList();
            RestoreStoredAssignment();
            // Rebuilt last, so the top view shows the newly focused button in bold.
            objAvaT1RefreshTopViewControl.AssignmentBinding();
        }

        /// <summary>The focused button's stored function and value, with nothing left to save.</summary>
        private void RestoreStoredAssignment()
        {
            // The flag is cleared right after, so only this code-driven selection is ignored by
            // the selection handler.
            isOpeningButton = true;
            ButtonAssignmentFunctions.SelectedItem = lastSelectedButtonModel.FunctionName;
            isOpeningButton = false;
            // UpdateAssignmentUI builds the editor for the stored pair and also sets the snapshot,
            // which the selection handler relies on; with editor and snapshot equal, nothing is
            // left to save.
            UpdateAssignmentUI(lastSelectedButtonModel.FunctionName, lastSelectedButtonModel.AssignmentValue);
            DisableCancelSaveButton();
        }

        private void CloseActionPanel()
        {
            AvaT1RefreshModel model = objAvaT1RefreshVM.GetAvaT1Refresh;
            model.IsButtonActionVisible = false;
            UtilityFunctions.ShowHideButtonMapping(pnlButtonAssignments, false, model.IsButtonListVisible, model.IsButtonActionVisible, rectDummyButtonList, 227);
            // Clearing the model also empties the editor through the property's setter.
            GetSetObjIBaseModel = null;
            oldButtonActionBaseModel = null;
            if (lastSelectedButtonModel != null)
            {
                lastSelectedButtonModel.IsFocused = false;
                lastSelectedButtonModel = null;
            }
        }

        private void CloseButtonList()
        {
            AvaT1RefreshModel model = objAvaT1RefreshVM.GetAvaT1Refresh;
            // Acts only when the list is shown, so a closed list is left alone.
            if (model.IsButtonListVisible)
            {
                model.IsButtonListVisible = false;
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, model.IsButtonListVisible, model.IsButtonActionVisible, rectDummyButtonList, 227);
            }
        }

        /// <summary>A press on an item of the button list opens that button.</summary>
        private void listBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Setting the name raises the model's property change, and
            // GetAvaT1Refresh_PropertyChanged then opens the button.
            objAvaT1RefreshVM.GetAvaT1Refresh.ButtonActionName = ((ButtonModel)((ListBoxItem)sender).DataContext).ButtonKey;
        }

        private void ButtonAssignmentList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // True means the user cancelled at the prompt, so the press is stopped before it
            // reaches the list item.
            if (CheckForDirtyChange())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A function picked by the user: its editor, with the stored value when it is the stored
        /// function. Another function than the stored one keeps the stored one as the snapshot,
        /// so that it counts as a change.
        /// </summary>
        private void ButtonAssignmentSubList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips code-driven selections, selections with no open button, and a cleared
            // selection.
            if (isOpeningButton || lastSelectedButtonModel == null || ButtonAssignmentFunctions.SelectedItem == null)
            {
                return;
            }
            string function = (string)ButtonAssignmentFunctions.SelectedItem;
            // Picking the stored function again brings back its stored value, and Save and Cancel
            // are disabled.
            if (function == lastSelectedButtonModel.FunctionName)
            {
                RestoreStoredAssignment();
                return;
            }
            // First the stored function's editor is built, only to capture its snapshot. For
            // example, with Keyboard holding "A" stored and Disable picked, the snapshot is the
            // Keyboard model with "A" while the editor shows Disable, so ModelEdited enables
            // saving.
            UpdateAssignmentUI(lastSelectedButtonModel.FunctionName, lastSelectedButtonModel.AssignmentValue);
            IBaseModel stored = oldButtonActionBaseModel;
            UpdateAssignmentUI(function, string.Empty);
            // The second UpdateAssignmentUI call replaced the snapshot with the new editor's,
            // which is why the stored one is put back here.
            oldButtonActionBaseModel = stored;
            ModelEdited();
        }

        private void ModelEdited()
        {
            // The snapshot is what was last read or saved, so undoing an edit by hand disables the
            // buttons again.
            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                EnableCancelSaveButton();
            }
            else
            {
                DisableCancelSaveButton();
            }
        }

        private void MouseModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }
        private void ObjSensitivityModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }
        private void InterdeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }
        private void SwitchProfileModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }
        private void SwitchLightingModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }
        private void MultimediaModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }
        private void Window8CharmsModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }
        private void WindowShortcutsModel_PropertyChanged(object sender, PropertyChangedEventArgs e) { ModelEdited(); }

        private void MacrosConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MacrosConfigrationModel macroModel = (MacrosConfigrationModel)sender;
            if (e.PropertyName == nameof(macroModel.SelectedMacro) && macroModel.SelectedMacro != null)
            {
                // Choosing a macro applies its playback settings before the comparison, so the
                // comparison sees them.
                UpdateMacroPlaybackSettings(macroModel.SelectedMacro, macroModel.PlaybackOptions);
            }
            ModelEdited();
        }

        private void EnableCancelSaveButton()
        {
            // Null until the markup is loaded, so calls made earlier do nothing.
            if (BtnCancelSaveGroup != null)
            {
                BtnCancelSaveGroup.IsEnabled = true;
            }
        }

        private void DisableCancelSaveButton()
        {
            if (BtnCancelSaveGroup != null)
            {
                BtnCancelSaveGroup.IsEnabled = false;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveButtonAssignment();
        }

        /// <summary>
        /// Writes the focused button's new pair with its key and layer; the busy indicator shows
        /// until the device answers. The stored pair is then read back onto the buttons.
        /// </summary>
        private void SaveButtonAssignment()
        {
            AvaT1RefreshProfile profile = objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile;
            // Shown before the call; the reloads below then run with the device's answer.
            customizeTabBusyAnimation.Visibility = Visibility.Visible;
            // The function is the localized name from the list, written for the profile's current
            // layer; a null encoding is stored as an empty string. lastSelectedButtonModel must be
            // set, which only an open button ensures.
            objMappingClient.Set(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle, new Mapping
            {
                ProfileId = profile.DeviceProfile.ProfileId,
                ButtonKey = lastSelectedButtonModel.ButtonKey,
                IsHyperShift = profile.IsDualMode,
                Function = (string)ButtonAssignmentFunctions.SelectedItem,
                Assignment = EncodeAssignment(getSetObjIBaseModel) ?? string.Empty
            });
            // Mappings are read back before the keys so LoadKeysStatus sees the saved pair; the
            // final restore sets the snapshot to it and disables saving.
            LoadMappings();
            LoadKeysStatus(profile.IsDualMode);
            objAvaT1RefreshTopViewControl.AssignmentBinding();
            RestoreStoredAssignment();
        }

        /// <summary>The assignment text of a model, in the formats that UpdateAssignmentUI and UpdateMacroSettings parse.</summary>
        private static string EncodeAssignment(IBaseModel model)
        {
            // The type tests run in this order and the first match wins; a null or unknown model
            // ends as an empty string, and a null selection gives null.
            if (model is MouseFunctionModel) return ((MouseFunctionModel)model).SelectedFunction?.Function;
            if (model is KeyboardFunctionModel) return ((KeyboardFunctionModel)model).RebindKeyTo;
            if (model is TextFunctionModel) return ((TextFunctionModel)model).TextValue;
            if (model is SensitivityModel) return EncodeSensitivity((SensitivityModel)model);
            if (model is InterdeviceModel) return EncodeInterdevice((InterdeviceModel)model);
            if (model is MultimediaModel) return ((MultimediaModel)model).SelectedFunction?.Function;
            if (model is Windows8CharmsModel) return ((Windows8CharmsModel)model).SelectedCharm?.Name;
            if (model is WindowsShortcutsModel) return ((WindowsShortcutsModel)model).SelectedShortcut?.Shourtcut;
            if (model is SwitchLightingModel) return ((SwitchLightingModel)model).SelectedLightpac?.Name;
            MacrosConfigrationModel macro = model as MacrosConfigrationModel;
            if (macro != null)
            {
                // Fields are macro name, playback id, playback option and repeat count. For
                // example, macro "M1" with no playback option and 3 repeats gives "M1|||3".
                return macro.SelectedMacro == null ? string.Empty : string.Join("|", macro.SelectedMacro.Name, macro.SelectedPlybackOption?.Id, macro.SelectedPlybackOption?.Option, macro.RepeatCount);
            }
            SwitchProfileModel switchProfile = model as SwitchProfileModel;
            if (switchProfile != null)
            {
                // Navigation actions store only their localized name; None and SWITCHPROFILE store
                // the target profile instead.
                if (switchProfile.SelectedProfileAction != InterDevice_ProfileNavigationAssignment.None && switchProfile.SelectedProfileAction != InterDevice_ProfileNavigationAssignment.SWITCHPROFILE)
                {
                    return UtilityFunctions.GetLocalizedValue(switchProfile.SelectedProfileAction);
                }
                // The form is "Name|ProfileId", with "|Guid" of the lightpac appended only when
                // lightpacs switch too and one is chosen.
                return switchProfile.SelectedProfile == null ? string.Empty : switchProfile.SelectedProfile.Name + "|" + switchProfile.SelectedProfile.ProfileId
                    + (switchProfile.SwitchLightpacsProfile && switchProfile.SelectedLightPac != null ? "|" + switchProfile.SelectedLightPac.Guid : string.Empty);
            }
            LaunchProgramsModel launch = model as LaunchProgramsModel;
            if (launch != null)
            {
                // SelectedProgram picks the program path; otherwise the site address is stored.
                return launch.SelectedProgram ? launch.ProgramPath : launch.SiteAddress;
            }
            return string.Empty;
        }

        /// <summary>Type, and for the clutch its XY flag, X and Y.</summary>
        private static string EncodeSensitivity(SensitivityModel model)
        {
            string type = model.SelectedType?.Type ?? string.Empty;
            // The type is compared with the localized clutch name regardless of case. For example,
            // a clutch type with XY on, X 800 and Y 400 gives its type text followed by
            // "|True|800|400"; any other type is just its text.
            return type.ToUpper() == Localized("Sensitivity_Clutch").ToUpper() ? string.Join("|", type, model.Stage.IsXYSensitivityEnabled, model.Stage.XValue, model.Stage.YValue) : type;
        }

        /// <summary>ProductId|EditionId|Option, then the option's own fields.</summary>
        private static string EncodeInterdevice(InterdeviceModel model)
        {
            // Without a target device there is nothing to encode, and the text stays empty.
            if (model.SelectedDevice == null)
            {
                return string.Empty;
            }
            string option = model.SelectedOption?.Option;
            // This head is the "ProductId|EditionId|" prefix that LoadKeysStatus uses to test
            // whether the target is plugged in, even when the option is null.
            string head = string.Join("|", model.SelectedDevice.Device.Product_ID, model.SelectedDevice.Device.Edition_ID, option);
            bool switchKeymap = model.SelectedProfileAction == InterDevice_ProfileNavigationAssignment.SWITCHKEYMAP;
            bool switchProfile = model.SelectedProfileAction == InterDevice_ProfileNavigationAssignment.SWITCHPROFILE;
            // The lightpac flag comes from the keymap setting for a keymap switch and from the
            // profile setting otherwise; it is added only when a lightpac is chosen.
            string lightPac = model.SelectedLightPac != null && (switchKeymap ? model.SwitchLightpacsKeymap : model.SwitchLightpacsProfile) ? "|" + model.SelectedLightPac.Guid : string.Empty;
            if (option == Localized("INTERDEVICE_OPTION_SENSITIVITY"))
            {
                return head + "|" + EncodeSensitivity(model.ObjSensitivityModel);
            }
            if (option == Localized("INTERDEVICE_OPTION_SWITCHKEYMAP"))
            {
                // A keymap switch stores the target keymap id; any other action stores its
                // localized navigation name.
                return head + (switchKeymap ? "|SWITCHKEYMAP|" + model.SelectedKeyMappingProfile?.Id + lightPac : "|KEYMAPNAVIGATION|" + UtilityFunctions.GetLocalizedValue(model.SelectedProfileAction));
            }
            if (option == Localized("INTERDEVICE_OPTION_SWITCHPROFILE"))
            {
                return head + (switchProfile ? "|SWITCHPROFILE|" + model.SelectedProfile?.ProfileId + lightPac : "|PROFILENAVIGATION|" + UtilityFunctions.GetLocalizedValue(model.SelectedProfileAction));
            }
            // Other options need nothing beyond the head.
            return head;
        }

        private void btnButtonAssignmentCancel_Click(object sender, RoutedEventArgs e)
        {
            RestoreStoredAssignment();
        }

        private void btnCloseActionPanel_Click(object sender, RoutedEventArgs e)
        {
            // The panel closes unless the user cancelled at the prompt.
            if (!CheckForDirtyChange())
            {
                CloseActionPanel();
            }
        }

        /// <summary>
        /// Opens the unsaved-changes prompt and waits, in a nested dispatcher frame, for one of its
        /// three buttons: "Cancel" (back to editing), "DontSave" or "Save".
        /// </summary>
        private string ShowSaveRemappedWindow()
        {
            popButtonAssignmentDirtyChanges.IsOpen = true;
            dirtyChangesFrame = new DispatcherFrame();
            // PushFrame keeps processing messages, so the popup's buttons still work, and it
            // returns only when CloseSaveRemappedWindow sets Continue to false.
            Dispatcher.PushFrame(dirtyChangesFrame);
            popButtonAssignmentDirtyChanges.IsOpen = false;
            return dirtyChangesChoice;
        }

        private void CloseSaveRemappedWindow(string choice)
        {
            dirtyChangesChoice = choice;
            // This requires a frame pushed by ShowSaveRemappedWindow; clearing Continue lets that
            // PushFrame call return.
            dirtyChangesFrame.Continue = false;
        }

        private void btnPopupReturn_Click(object sender, RoutedEventArgs e)
        {
            CloseSaveRemappedWindow("Cancel");
        }

        private void btnPopupDontSave_Click(object sender, RoutedEventArgs e)
        {
            // The stored pair is restored before the frame ends, so the caller continues with
            // nothing left to save.
            RestoreStoredAssignment();
            CloseSaveRemappedWindow("DontSave");
        }

        private void btnPopupSave_Click(object sender, RoutedEventArgs e)
        {
            // The save runs before the frame ends, so the caller resumes after the pair has been
            // written and reloaded.
            SaveButtonAssignment();
            CloseSaveRemappedWindow("Save");
        }

        private bool ObjAvaT1RefreshTopViewControl_CheckDirtyChanges()
        {
            return CheckForDirtyChange();
        }

        private void btnLeftMenuShow_Click(object sender, MouseButtonEventArgs e)
        {
            AvaT1RefreshModel model = objAvaT1RefreshVM.GetAvaT1Refresh;
            model.IsButtonListVisible = !model.IsButtonListVisible;
            // The list's new visibility is passed as the show flag, so one click shows it and the
            // next hides it.
            UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, model.IsButtonListVisible, model.IsButtonListVisible, model.IsButtonActionVisible, rectDummyButtonList, 227);
        }

        private void cmbButtonsFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards the case where no view model or profile is set yet, since ShowButtonList
            // reads the selected profile.
            if (objAvaT1RefreshVM?.GetAvaT1Refresh.SelectedProfile != null)
            {
                ShowButtonList();
            }
        }

        /// <summary>The inner list would take the wheel itself, so the outer scroller moves instead.</summary>
        private void listScroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollByWheel(listScroller, e);
        }

        private static void ScrollByWheel(ScrollViewer scroller, MouseWheelEventArgs e)
        {
            // A wheel notch is a delta of 120, so it scrolls 40 units; marking it handled keeps
            // the inner list from scrolling.
            scroller.ScrollToVerticalOffset(scroller.VerticalOffset - e.Delta / 3.0);
            e.Handled = true;
        }

        private void btnDualModeToggle_CheckedChanged(object sender, RoutedEventArgs e)
        {
            AvaT1RefreshProfile profile = objAvaT1RefreshVM?.GetAvaT1Refresh.SelectedProfile;
            if (profile == null)
            {
                return;
            }
            // The open button's pair belongs to the previous layer, so the panel closes before the
            // new layer's pairs load.
            profile.IsDualMode = btnDualModeToggle.IsChecked == true;
            CloseActionPanel();
            LoadKeysStatus(profile.IsDualMode);
            objAvaT1RefreshTopViewControl.AssignmentBinding();
        }

        /// <summary>
        /// A new selected profile becomes the active one (on the service too when the user chose
        /// it), and its mappings and keys load; a new button name opens that button.
        /// </summary>
        private void GetAvaT1Refresh_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AvaT1RefreshModel model = objAvaT1RefreshVM.GetAvaT1Refresh;
            if (e.PropertyName == nameof(model.SelectedProfile) && model.SelectedProfile != null)
            {
                objCurrentSelectedProfile = model.SelectedProfile.DeviceProfile;
                // The shared settings always follow the selection; the service is told only when
                // the user chose it.
                ApplicationSetting.GetApplicationSettingInstance().ActiveProfile = objCurrentSelectedProfile;
                if (model.IsCallFromUI)
                {
                    objProfileControllerClient.SetActiveProfile(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle, objCurrentSelectedProfile.ProfileId);
                }
                // A new profile has other ButtonModel objects, so the old open button and its
                // snapshot are dropped.
                CloseActionPanel();
                btnDualModeToggle.IsChecked = model.SelectedProfile.IsDualMode;
                // Mappings load before the keys because LoadKeysStatus reads them.
                LoadMappings();
                LoadKeysStatus(model.SelectedProfile.IsDualMode);
                objAvaT1RefreshTopViewControl.AssignmentBinding();
            }
            else if (e.PropertyName == nameof(model.ButtonActionName))
            {
                // Any change of the button name opens that button.
                OpenButton();
            }
        }

        private void ResetProfile(bool isReset)
        {
            LoadMappings();
            // The reloaded mappings are applied by the view model once UpdateBindings is set.
            objAvaT1RefreshVM.UpdateBindings = true;
        }

        /// <summary>A profile switched on the device is selected, as after an on-board memory reset.</summary>
        private void Dec_OnProfileChanged(Device device, Guid profileId)
        {
            // Events for other products are ignored.
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }
            // The work is queued on the UI thread, since it touches the profile control and the
            // model.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Without a data context the screen is not bound yet, and the event is dropped.
                if (DataContext == null)
                {
                    return;
                }
                Profile objProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(device.Handle);
                // With IsCallFromUI off, a selection change that SetProfile causes is not sent
                // back to the service as the user's choice.
                objAvaT1RefreshVM.GetAvaT1Refresh.IsCallFromUI = false;
                custProfile.SetProfile(objProfile.Name);
                objAvaT1RefreshVM.GetAvaT1Refresh.IsCallFromUI = true;
            }));
        }
    }
}
