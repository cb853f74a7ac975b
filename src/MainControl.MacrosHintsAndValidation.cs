/*
 * Builds the macro assignment panel's settings from a stored assignment string and handles the
 * main control's small UI events. These events cover first-load pop-ups, help and error tooltips,
 * launching the character map, storyboard playback on visibility changes, navigation to the macros
 * tab, key suppression, resizing and the hand-switch control. UpdateMacroSettings builds a
 * MacrosConfigrationModel and calls UpdateMacroPlaybackSettings to fit the options list to the
 * chosen macro's type. It then stores the model and a copy on the control, checks the macro, and
 * can show InvalidOBMFunctionMsg. IsValid decides from the mapping group and assignment whether a
 * Mapping counts as valid. The first-load handlers each clear an ApplicationSetting flag and then
 * call UpdateSetting.
 */
namespace Ixtelin.AvaT1Refresh.UI
{
    using Contract.Common;
    using Contract.MappingsLib;
    using Contract.MacroLib;
    using Gma.System.MouseKeyHook;
    using Ixtelin.Synapse3.Advanced.Model;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using Ixtelin.Synapse3.ButtonAssignment;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.DynamicTabMenu;
    using Ixtelin.Synapse3.Logging;
    using Ixtelin.Synapse3.Model;
    using Ixtelin.Synapse3.MouseUseControl;
    using Ixtelin.Synapse3.ProfileControl;
    using Ixtelin.Synapse3.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Public Methods
        /// <summary>
        /// Reads an assignment of pipe-separated fields: field 0 is the macro name, 1 the playback
        /// option id, 2 the playback option label and 3 the repeat count. For example
        /// "Name|2|label|5" selects the macro called "Name", looks up option id 2, compares "label"
        /// against the localized labels and sets RepeatCount to 5. An empty string selects the
        /// first available macro instead.
        /// </summary>
        public void UpdateMacroSettings(string assignment)
        {
            // An empty assignment splits into one empty field, but the fields are only read on the
            // non-empty paths.
            string[] assignmentMacroValue = assignment.Split('|');
            MacrosConfigrationModel objMacroModel = new MacrosConfigrationModel();

            // The list holds only names and ids, so the full macro is fetched again by Guid
            // further down for the validity check.
            objMacroModel.AvailableMacros = objMacroClient.GetAllNameAndIdOnly();
            if (!string.Empty.Equals(assignment))
            {
                IEnumerable<Contract.MacroLib.Macro> currentAssignment = from P in objMacroModel.AvailableMacros where P.Name == assignmentMacroValue[0] select P;
                // This query is deferred, so Convert.ToInt16 runs only when FirstOrDefault
                // enumerates it in the non-sequence branch. By then UpdateMacroPlaybackSettings
                // has already edited the options, and the search sees the current list.
                IEnumerable<PlaybackOption> currentPlayback = from P in objMacroModel.PlaybackOptions where P.Id == Convert.ToInt16(assignmentMacroValue[1]) select P;
                // If no macro has this name, SelectedMacro stays null. The null-conditional type
                // test below is then not Sequence, and the stored option id is used.
                objMacroModel.SelectedMacro = currentAssignment.FirstOrDefault();

                if (assignmentMacroValue.Length > 1)
                {
                    objMacroModel.RepeatCount = Convert.ToInt16(assignmentMacroValue[3]);
                }
                // This must run before an option is chosen, so that the DoActual entry exists for
                // sequence macros and is gone for every other type.
                UpdateMacroPlaybackSettings(currentAssignment.FirstOrDefault(), objMacroModel.PlaybackOptions);
                if (currentAssignment.FirstOrDefault()?.Type != MacroType.Sequence)
                {
                    objMacroModel.SelectedPlybackOption = currentPlayback.FirstOrDefault();
                }
                else
                {
                    // A sequence macro ignores the stored option id and always takes the DoActual
                    // entry added just above.
                    objMacroModel.SelectedPlybackOption = objMacroModel.PlaybackOptions.Where(p => p.Id == (int)MacroPlaybackOption.DoActual).FirstOrDefault();
                }
            }
            else
            {
                // With no macros at all, SelectedMacro stays null and the whole validity check
                // below is skipped.
                if (objMacroModel.AvailableMacros.Count > 0)
                {
                    objMacroModel.SelectedMacro = objMacroModel.AvailableMacros.FirstOrDefault();
                    UpdateMacroPlaybackSettings(objMacroModel.SelectedMacro, objMacroModel.PlaybackOptions);
                    if (objMacroModel.SelectedMacro.Type == MacroType.Sequence)
                    {
                        objMacroModel.SelectedPlybackOption = objMacroModel.PlaybackOptions.Where(p => p.Id == (int)MacroPlaybackOption.DoActual).FirstOrDefault();
                    }
                    else
                    {
                        // For a non-sequence macro, the DoActual entry has just been removed, so
                        // index 0 is the first regular option.
                        objMacroModel.SelectedPlybackOption = objMacroModel.PlaybackOptions[0];
                    }

                }
            }
            // The model is published first and then copied, so the copy matches the state as
            // loaded, including the selected macro and option.
            GetSetObjIBaseModel = objMacroModel;
            oldButtonActionBaseModel = objMacroModel.Copy();

            //Handle Macro Changed
            if (objMacroModel.SelectedMacro != null)
            {
                ((MacrosConfigrationModel)this.GetSetObjIBaseModel).PropertyChanged += new PropertyChangedEventHandler(MacrosConfigurationModel_PropertyChanged);
                //Check whether the macro is available and valid; if not, the label will show.
                var macroFromGuid = new Ixtelin.Synapse3.Common.MacroClient().Get(objMacroModel.SelectedMacro.Guid);
                // A macro that is no longer found by its Guid, or that fails its own IsValid,
                // shows the warning. The label is touched only when the element is non-null.
                if (macroFromGuid == null || !macroFromGuid.IsValid())
                {
                    if (InvalidOBMFunctionMsg != null)
                    {
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    /*
                        If the OBM is not valid currently because of no Key Assign is selected.
                        Then set the InvalidOBMFunctionMsg visible on load.
                    */
                    Mapping objCheckIsMappingValid = new Mapping() { MappingGroup = MappingGroup.Macro };
                    // Without an assignment, no label is compared and the mapping keeps the
                    // MacroPlaybackOption its MacroGroup starts with.
                    if (!string.Empty.Equals(assignment))
                    {
                        // Both sides are upper-cased, so the stored label matches the localized
                        // label regardless of case. Each of the four checks is independent, and
                        // when several labels match, the last one wins.
                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.DelayOnce).ToUpper())
                        {
                            objCheckIsMappingValid.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.DelayOnce;
                        }

                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.DisableWhileToggled).ToUpper())
                        {
                            objCheckIsMappingValid.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.DisableWhileTriggerOn;
                        }

                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.HoldToRepeat).ToUpper())
                        {
                            objCheckIsMappingValid.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.DoWhileTriggerOn;
                        }

                        if (assignmentMacroValue[2].ToUpper() == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.Joystick8Wayds).ToUpper())
                        {
                            objCheckIsMappingValid.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.DoTimes;
                        }
                    }

                    // The check goes through the same group-based rules as any other mapping,
                    // using the playback option chosen above.
                    if (!IsValid(objCheckIsMappingValid) && InvalidOBMFunctionMsg != null)
                    {
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the options list in step with the macro type. Only sequence macros get the
        /// DoActual entry labelled "Play_Sequence", and every other type, or no macro, has it removed.
        /// </summary>
        private void UpdateMacroPlaybackSettings(Contract.MacroLib.Macro objMacro, ObservableCollection<PlaybackOption> options)
        {
            // A null macro gives a null type, which is not Sequence, so it takes the removal
            // branch.
            if (objMacro?.Type == MacroType.Sequence)
            {
                // This check makes repeated calls idempotent: once an entry with the
                // "Play_Sequence" resource text exists, nothing is added again.
                if (options.Where(t => t.Option.Equals(Application.Current.TryFindResource("Play_Sequence").ToString())).Count() > 0)
                {
                    return;
                }
                // The label text comes from the English dictionary only for the exact culture
                // "en-US" and from the other dictionary for every other culture. First throws if
                // the "Play_Sequence" key is absent.
                if (ApplicationSetting.GetApplicationSettingInstance().CurrentCulture == "en-US")
                {
                    options.Add(new PlaybackOption() { Option = ApplicationSetting.GetApplicationSettingInstance().EnglishDictionary.Where(x => x.Key == "Play_Sequence").First().Value, Id = (int)MacroPlaybackOption.DoActual });
                }
                else
                {
                    options.Add(new PlaybackOption() { Option = ApplicationSetting.GetApplicationSettingInstance().OthersDictionary.Where(x => x.Key == "Play_Sequence").First().Value, Id = (int)MacroPlaybackOption.DoActual });
                }
            }
            else if (options.Where(p => p.Id == (int)MacroPlaybackOption.DoActual).FirstOrDefault() != null)
            {
                options.Remove(options.Where(p => p.Id == (int)MacroPlaybackOption.DoActual).FirstOrDefault());
            }
        }
        #endregion Public Methods

        #region Private Methods

        #region Hybrid Storage functions
        /// <summary>
        /// Hide the pop up hybrid storage box when it is visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popUpHybridStorage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The flag is cleared before UpdateSetting is called, so the settings written out
            // already carry the new value.
            popUpHybridStorage.Visibility = Visibility.Hidden;
            animationHybridStorage.Visibility = Visibility.Hidden;
            ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }
        #endregion Hybrid Storage functions

        #region HyperShift functions
        /// <summary>
        /// Hide pop up hypershift when the box is visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popUpIxtelinHypershift_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This follows the same order as the hybrid storage handler: hide both elements, clear
            // the first-load flag, then call UpdateSetting.
            popUpIxtelinHypershift.Visibility = Visibility.Hidden;
            animationIxtelinHypershift.Visibility = Visibility.Hidden;
            ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }
        #endregion HyperShift functions

        #region Onboard Memory functions
        /// <summary>
        /// Hide OnBoardMemory box when clicking on the panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onBoardMemPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The visibility guard means later clicks on the panel, once the pop-up is gone,
            // neither change the flag nor call UpdateSetting again.
            if (popUpFirstLoad.Visibility == Visibility.Visible)
            {
                // The pop-up is collapsed, which frees its layout space, while the animation is
                // only hidden.
                popUpFirstLoad.Visibility = Visibility.Collapsed;
                animationOnBoard.Visibility = Visibility.Hidden;
                ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
        }

        private void on_board_mem_HelpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering opens the help tooltip to the right of the help button. The PreviewMouseUp
            // handler below repeats the same setup for clicks.
            on_board_mem_HelpBtnTooltip.IsOpen = true;
            on_board_mem_HelpBtnTooltip.PlacementTarget = on_board_mem_HelpBtn;
            on_board_mem_HelpBtnTooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;

        }

        private void on_board_mem_HelpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the button closes the tooltip whether it was opened by hover or by click.
            on_board_mem_HelpBtnTooltip.IsOpen = false;
        }



        private void popUpFirstLoad_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This does the same as the panel handler but without the visibility check, since a
            // click on the pop-up itself implies it is showing.
            popUpFirstLoad.Visibility = Visibility.Collapsed;
            animationOnBoard.Visibility = Visibility.Hidden;
            ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }

        /// <summary>
        /// click on the ? icon it will show tool tips
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_board_mem_HelpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            on_board_mem_HelpBtnTooltip.IsOpen = true;
            on_board_mem_HelpBtnTooltip.PlacementTarget = on_board_mem_HelpBtn;
            on_board_mem_HelpBtnTooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
        }
        #endregion Onboard Memory functions

        #region Customize tab error icon functions
        /// <summary>
        /// Display warning messages when mouse up on the error icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customizeTabErrorIcon_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The error tooltip opens below the icon on both mouse-up and hover, and only
            // MouseLeave closes it.
            customizeTabErrorIconToolTip.IsOpen = true;
            customizeTabErrorIconToolTip.PlacementTarget = customizeTabErrorIcon;
            customizeTabErrorIconToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        }

        /// <summary>
        /// Show warning messages when mouse enter the error icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customizeTabErrorIcon_MouseEnter(object sender, MouseEventArgs e)
        {
            customizeTabErrorIconToolTip.IsOpen = true;
            customizeTabErrorIconToolTip.PlacementTarget = customizeTabErrorIcon;
            customizeTabErrorIconToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        }

        /// <summary>
        /// Hide warning messages when mouse moves away from the error icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customizeTabErrorIcon_MouseLeave(object sender, MouseEventArgs e)
        {
            // Only leaving the icon closes the tooltip.
            customizeTabErrorIconToolTip.IsOpen = false;
        }
        #endregion Customize tab error icon functions

        private void expanderIconBottom_Click(object sender, RoutedEventArgs e)
        {
            // All the work of this click is in SetComponentsVisibility.
            SetComponentsVisibility();
        }

        /// <summary>
        /// Launch the Windows unicode map
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void launchCharacterMap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure to start the process is logged together with the current device name
                // and then swallowed, so the click never propagates an exception.
                Process.Start("charmap.exe");
            }
            catch (Exception exp)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + exp.ToString());
            }
        }

        /// <summary>
        /// Playing the animation base on visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void animationIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only handle animation for grid visibility
            string szPanelName = (sender as Grid)?.Name;
            // Senders that are not a Grid, or Grids without a name, are ignored.
            if (string.IsNullOrEmpty(szPanelName))
            {
                return;
            }

            // Using the name to get the storyboard resource
            BeginStoryboard storyboard = (BeginStoryboard)this.TryFindResource(szPanelName + "Storyboard");
            // A Grid with no matching resource is ignored. A resource of another type under that
            // key would make the cast above throw.
            if (storyboard == null)
            {
                return;
            }

            // For example, a Grid named "animationOnBoard" uses the resource
            // "animationOnBoardStoryboard", which starts when the Grid becomes visible. It begins
            // as controllable so that the Stop call on the same element can halt it.
            if ((bool)e.NewValue)
            {
                storyboard.Storyboard.Begin(sender as FrameworkElement, true);
            }
            else
            {
                storyboard.Storyboard.Stop(sender as FrameworkElement);
            }
        }

        /// <summary>
        /// Navigation to the MACROS View
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void configureMacros_Click(object sender, RoutedEventArgs e)
        {
            // Navigation works by replacing CurentPlugin on the tab menu's view model. Type is the
            // first plugin key whose value equals the Macros entry, or the default value when none
            // does.
            var menu = (TabMenu)(Window.GetWindow(this).FindName("MainTabMenu"));
            ((TabMenuVM)menu.DataContext).CurentPlugin = new PluginModel()
            {
                Name = Application.Current.TryFindResource(Constants.IXTELIN_MACRO_MODULE).ToString().ToUpper(),
                PluginCode = Constants.IXTELIN_MACRO_MODULE,
                Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)CommonFaceplateUIModelList.Macros)
                                                            .Select(p => p.Key)
                                                            .FirstOrDefault()
            };
        }

        /// <summary>
        /// Suppress the R key unless a text input box has focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlButtonAssignments_KeyDown(object sender, KeyEventArgs e)
        {
            // The type test is exact, so a class derived from LaunchProgram or TextFunction does
            // not get the focus exemption.
            if (this.ButtonAssignmentContent?.Content?.GetType() == typeof(LaunchProgram))
            {
                if (((LaunchProgram)ButtonAssignmentContent.Content).IsWebsiteBoxFocused())
                {
                    return;
                }
            }
            else if (ButtonAssignmentContent?.Content?.GetType() == typeof(TextFunction))
            {
                if (((TextFunction)ButtonAssignmentContent.Content).IsTextBoxFocused())
                {
                    return;
                }
            }
            // This is reached only when neither input box has focus. Marking R as handled stops it
            // from routing further, while every other key passes through.
            if (e.Key == Key.R)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resizing main control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The grid follows the panel's actual height minus 48; for example, a panel 700 high
            // gives the grid 652.
            TabMainGrid.Height = MainPanel.ActualHeight - 48;
        }

        private void MainStack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // As a Preview handler, this runs while the event tunnels down, before child elements
            // handle the click. Any left click in the stack therefore ends profile name editing
            // first.
            if (custProfile.IsEditProfileInFocus())
            {
                custProfile.LostProfileEditFocus();
            }
        }

        /// <summary>
        /// Support single hand or dual hand switch
        /// </summary>
        private void SupportBothHand()
        {
            if (MouseUseControl != null)
            {
                // Hidden keeps the control's layout space reserved even when both-hand support is
                // absent.
                MouseUseControl.Visibility = IsSupportBothHand() ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Check dual hand key is available or not.
        /// If available then make Switch Hand Choice option visible
        /// </summary>
        /// <returns></returns>
        private bool IsSupportBothHand()
        {
            var specialKeys = new List<string>() { Constants.MOUSE_BUTTON_4_CODE, Constants.MOUSE_BUTTON_5_CODE, Constants.LEFT_HAND_MOUSE_BUTTON_4_CODE, Constants.LEFT_HAND_MOUSE_BUTTON_5_CODE };
            // With no selected profile or no button group, the null-conditional chain yields null
            // and the method returns false.
            IEnumerable<ButtonModel> allSpecialKeys = this.objAvaT1RefreshVM.SelectedProfile?.GetSetButtonGroup?.SelectMany(x => x.ButtonList).Where(key => specialKeys.Contains(key.ButtonKey));
            // All four right-hand and left-hand side-button codes must be present. The count
            // assumes each code appears once. A duplicate of one code could make up for a missing
            // one, and any extra matches make the count exceed 4 and fail.
            return allSpecialKeys != null && allSpecialKeys.ToList().Count == specialKeys.Count;
        }

        /// <summary>
        /// Return if mapping is valid or not
        /// </summary>
        /// <param name="mapping">Current mapping</param>
        /// <returns>Flag indicating if mapping is valid or not</returns>
        private static bool IsValid(Mapping mapping)
        {
            // Key, Logo and SwapMouserButton_Swap mappings are always valid. The other listed
            // groups are valid only for the assignments named under them, and any group not listed
            // returns false.
            switch (mapping.MappingGroup)
            {
                case MappingGroup.Key:
                case MappingGroup.Logo:
                    return true;

                case MappingGroup.Mouse:
                    switch (mapping.MouseGroup.MouseAssignment)
                    {
                        case MouseAssignment.LeftClick:
                        case MouseAssignment.MiddleClick:
                        case MouseAssignment.RightClick:
                        case MouseAssignment.BackButton:
                        case MouseAssignment.ForwardButton:
                        case MouseAssignment.Plus:
                        case MouseAssignment.Minus:
                            return true;
                        case MouseAssignment.DPI:
                            // A DPI assignment counts as valid only while its turbo mode is off.
                            return !mapping.MouseGroup.TurboMode.IsTurbo;
                    }
                    // An unlisted mouse assignment leaves the switch here and ends in the final
                    // false.
                    break;

                case MappingGroup.Sensitivity:
                    switch (mapping.SensitivityGroup.SensitivityAssignment)
                    {
                        case SensitivityAssignment.ToggleForwardBack:
                        case SensitivityAssignment.ToggleUpDown:
                        case SensitivityAssignment.Toggle4Way:
                        case SensitivityAssignment.Toggle8Way:
                        case SensitivityAssignment.Clutch:
                            return true;
                    }
                    break;

                case MappingGroup.MediaKeys:
                    switch (mapping.MultimediaGroup.MultimediaAssignment)
                    {
                        case MultimediaAssignment.MediaNext:
                        case MultimediaAssignment.MediaPrevious:
                        case MultimediaAssignment.MediaPlayPause:
                        case MultimediaAssignment.MediaStop:
                        case MultimediaAssignment.MediaMute:
                        case MultimediaAssignment.Email:
                        case MultimediaAssignment.WebBrowser:
                        case MultimediaAssignment.Calculator:
                            return true;
                    }
                    break;
                case MappingGroup.SwapMouserButton_Swap:
                    return true;
            }
            return false;
        }

        #endregion Private Methods
    }
}
