/*
 * Turns a button's stored function choice and assignment text into the editable model behind the
 * button-assignment panel. UpdateAssignmentUI matches cChoice against localized resource names and
 * builds the model for that function. It fills the model from the assignment string, which is
 * plain text or '|'-separated fields depending on the function. It stores the model in
 * GetSetObjIBaseModel and the result of its Copy in oldButtonActionBaseModel. For several
 * functions a temporary Mapping is passed to IsValid to decide whether InvalidOBMFunctionMsg
 * shows, while some branches show it unconditionally. Change handlers are attached only after the
 * model is filled and stored, so loading values does not raise them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Contract.KeymappingsLib;
using Ixtelin.AvaT1Refresh.UI.Helper;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ButtonAssignment.Helper;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.CalibrationControlVM;

namespace Ixtelin.AvaT1Refresh.UI
{
    public partial class MainControl : IMacro
    {

        /// <summary>
        /// Update applied profiles assignment.
        /// </summary>
        public void UpdateAssignmentUI(string cChoice, string assignment)
        {
            // Both warnings and the Hypershift text are reset at the start of every call, so what
            // a previous choice showed never carries over to a new one.
            CanSwitchProfiles.Tag = CanSwitchProfilesMessage.None;
            InvalidOBMFunctionMsg.Visibility = Visibility.Collapsed;
            razerhypershift.Visibility = Visibility.Collapsed;
            // Each branch compares cChoice, upper-cased, with the upper-cased localized resource
            // text for one function, so the match ignores case but depends on the resources of the
            // current language. The first matching branch wins, and a choice that matches none
            // falls through to the DefaultModel pair at the end.
            if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper()))
            {
                // Default function: an empty assignment leaves DefaultKey as the new DefaultModel
                // holds it; otherwise the assignment text is used as the key unchanged.
                DefaultModel objDefaultModel = new DefaultModel();
                if (assignment != string.Empty)
                {
                    objDefaultModel.DefaultKey = assignment;
                }
                // GetSetObjIBaseModel is the live model the panel works with, and
                // oldButtonActionBaseModel is filled from Copy right after loading, before any
                // handler is attached; every branch keeps this pairing.
                GetSetObjIBaseModel = objDefaultModel;
                oldButtonActionBaseModel = ((DefaultModel)GetSetObjIBaseModel).Copy();
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MOUSE_FUNCTION").ToString().ToUpper()))
            {
                // The assignment is matched case-insensitively against each function's Function
                // text. With no match, the model's default function stays selected.
                MouseFunctionModel objMouseFunctionModel = new MouseFunctionModel();
                if (assignment != string.Empty)
                {
                    objMouseFunctionModel.SelectedFunction = objMouseFunctionModel.Functions.Find(a => a.Function.ToUpper() == assignment.ToUpper()) ?? objMouseFunctionModel.SelectedFunction;
                }
                GetSetObjIBaseModel = objMouseFunctionModel;
                oldButtonActionBaseModel = ((MouseFunctionModel)GetSetObjIBaseModel).Copy();
                ((MouseFunctionModel)GetSetObjIBaseModel).PropertyChanged += MouseModel_PropertyChanged;
                // A temporary Mapping in the mouse group carries the selected function to IsValid
                // and is not stored anywhere. Ids 0 to 9 each pick one MouseAssignment, for
                // example Id 4 gives FORWARD; any other Id leaves MouseAssignment as the new
                // Mapping holds it.
                Contract.MappingsLib.Mapping temp_Mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.MouseGroup };
                if (objMouseFunctionModel.SelectedFunction.Id == 0)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.LEFT_BUTTON;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 1)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.RIGHT_BUTTON;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 2)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.MIDDLE_BUTTON;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 3)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.BACKWARD;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 4)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.FORWARD;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 5)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.SCROLL_UP;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 6)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.SCROLL_DOWN;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 7)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.SCROLL_LEFT;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 8)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.SCROLL_RIGHT;
                }
                else if (objMouseFunctionModel.SelectedFunction.Id == 9)
                {
                    temp_Mapping.MouseGroup.MouseAssignment = Contract.MappingsLib.MouseAssignment.TILT;
                }
                // The warning is shown only when IsValid rejects the mapping; otherwise it stays
                // collapsed from the reset at the top.
                if (!IsValid(temp_Mapping))
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_KEYBOARD_FUNCTION").ToString().ToUpper()))
            {
                KeyboardFunctionModel objKeyboardFunctionModel = new KeyboardFunctionModel();
                // The keyboard branch does not read the assignment argument. RebindKeyTo is looked
                // up from the selected button's ButtonActionName, with the selected profile's
                // IsDualMode passed as IsHyperShift.
                objKeyboardFunctionModel.RebindKeyTo = _keyboardFunctionCommon.GetKeyboardFunctionAssignmentValue(new ButtonKeyAssignment
                {
                    ButtonKey = objAvaT1RefreshVM.GetAvaT1Refresh.ButtonActionName,
                    IsHyperShift = objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode
                });
                GetSetObjIBaseModel = objKeyboardFunctionModel;
                oldButtonActionBaseModel = ((KeyboardFunctionModel)GetSetObjIBaseModel).Copy();
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_Text").ToString().ToUpper()))
            {
                // Text branch: the assignment string becomes TextValue verbatim, and an empty
                // assignment keeps the model's initial text.
                TextFunctionModel objTextFunctionModel = new TextFunctionModel();
                if (assignment != string.Empty)
                {
                    objTextFunctionModel.TextValue = assignment;
                }
                GetSetObjIBaseModel = objTextFunctionModel;
                oldButtonActionBaseModel = ((TextFunctionModel)GetSetObjIBaseModel).Copy();
                // Text assignments show InvalidOBMFunctionMsg every time, with no IsValid check.
                InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_SENSITIVITY").ToString().ToUpper()))
            {
                SensitivityModel objSensitivityModel = new SensitivityModel(false);
                // In dual mode the type with TypeId 3 is removed before any selection, so a stored
                // assignment of that type finds no match and the first type is selected instead.
                if (objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode)
                {
                    // The TypeId 3 entry is looked up once to test for it and again to remove it;
                    // a list without such an entry is left as it is.
                    if (objSensitivityModel.SensitivityTypes.Where(x => x.TypeId == 3).FirstOrDefault() != null)
                    {
                        objSensitivityModel.SensitivityTypes.Remove(objSensitivityModel.SensitivityTypes.Where(x => x.TypeId == 3).FirstOrDefault());
                    }
                }
                if (assignment != string.Empty)
                {
                    // A stored sensitivity assignment has the form type|enabled|x|y, and only the
                    // type is required. The type is matched case-insensitively by its Type text
                    // and falls back to the first listed type when nothing matches.
                    string[] assignmentValue = assignment.Split('|');
                    objSensitivityModel.SelectedType = objSensitivityModel.SensitivityTypes.Find(a => a.Type.ToUpper() == assignmentValue[0].ToUpper()) ?? objSensitivityModel.SensitivityTypes[0];
                    // The XY stage fields are read only for the clutch type and only when more
                    // fields follow it. Once a second field exists, fields 2 and 3 are read as
                    // well, so all four must be present. Example: '<clutch text>|True|800|400'
                    // sets IsXYSensitivityEnabled true, XValue 800 and YValue 400.
                    if (assignmentValue[0].ToUpper() == Application.Current.TryFindResource("Sensitivity_Clutch").ToString().ToUpper() && assignmentValue.Length > 1)
                    {
                        // Convert.ToBoolean accepts 'True' or 'False' in any case and
                        // Convert.ToInt32 needs decimal integer text; other text makes these calls
                        // throw.
                        objSensitivityModel.Stage.IsXYSensitivityEnabled = Convert.ToBoolean(assignmentValue[1]);
                        objSensitivityModel.Stage.XValue = Convert.ToInt32(assignmentValue[2]);
                        objSensitivityModel.Stage.YValue = Convert.ToInt32(assignmentValue[3]);
                    }
                }
                else
                {
                    // With no stored assignment the first type in the list is selected, the same
                    // fallback used for an unmatched type name.
                    objSensitivityModel.SelectedType = objSensitivityModel.SensitivityTypes[0];
                }
                GetSetObjIBaseModel = objSensitivityModel;
                oldButtonActionBaseModel = ((SensitivityModel)GetSetObjIBaseModel).Copy();
                ((SensitivityModel)GetSetObjIBaseModel).PropertyChanged += ObjSensitivityModel_PropertyChanged;

                // TypeId picks the sensitivity assignment sent to IsValid, for example TypeId 4
                // checks CLUTCH and TypeId 1 checks DPI. Ids above 5 leave the Mapping's value as
                // constructed.
                Contract.MappingsLib.Mapping tempMapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.SensitivityGroup };
                if (objSensitivityModel.SelectedType.TypeId == 0)
                {
                    tempMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.POLLINGRATE;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 1)
                {
                    tempMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.DPI;
                }

                else if (objSensitivityModel.SelectedType.TypeId == 2)
                {
                    tempMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.CPI;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 3)
                {
                    tempMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.EXTERNALCLUTCH;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 4)
                {
                    tempMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.CLUTCH;
                }
                else if (objSensitivityModel.SelectedType.TypeId == 5)
                {
                    tempMapping.SensitivityGroup.SensitivityAssignment = Contract.MappingsLib.SensitivityAssignment.REPORTINGRATE;
                }
                // As with mouse functions, the warning appears only for a mapping that IsValid
                // rejects.
                if (!IsValid(tempMapping))
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_INTERDEVICE").ToString().ToUpper()))
            {
                // The interdevice model receives the dual-mode flag at construction and the
                // connected-device list from InterdeviceHelper. Both lightpac switch flags are
                // cleared before parsing, so only a six-field assignment read below turns one on.
                InterdeviceModel objInterdeviceModel = new InterdeviceModel(objAvaT1RefreshVM.GetAvaT1Refresh.SelectedProfile.IsDualMode);
                objInterdeviceModel.ConnectedDevices = Ixtelin.Synapse3.InterdeviceControl.InterdeviceHelper.GetConnectedDevices(false);
                objInterdeviceModel.SwitchLightpacsKeymap = false;
                objInterdeviceModel.SwitchLightpacsProfile = false;
                if (assignment != string.Empty)
                {
                    // ValuesToBeLoaded is set only on this path, never for an empty assignment.
                    // Fields are '|'-separated: product id, edition id, option name, then fields
                    // that depend on the option. Example: '100|2|<option>|…' targets Product_ID
                    // 100 and Edition_ID 2, and both ids must parse as UInt16.
                    objInterdeviceModel.ValuesToBeLoaded = true;
                    string[] assignmentValue = assignment.Split('|');
                    // When no connected device has the stored ids, a placeholder Device is added
                    // so the stored assignment can still be selected. After AddDeviceResources
                    // runs, its name comes from the resource keyed '<product>_<edition>', such as
                    // '100_2', and falls back to the DeviceNotFound resource when that key yields
                    // nothing.
                    if (!objInterdeviceModel.ConnectedDevices.Any(p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1])))
                    {
                        var deviceresource = new Contract.Common.Device { Product_ID = Convert.ToUInt16(assignmentValue[0]), Edition_ID = Convert.ToUInt16(assignmentValue[1]), Name = string.Empty };
                        UtilityFunctions.AddDeviceResources(deviceresource);
                        deviceresource.Name = Application.Current.TryFindResource($"{ deviceresource.Product_ID}_{ deviceresource.Edition_ID}")?.ToString();
                        if (string.IsNullOrEmpty(deviceresource.Name)) deviceresource.Name = Application.Current.FindResource("DeviceNotFound").ToString();
                        objInterdeviceModel.ConnectedDevices.Add(new ConnectedDevice() { Device = deviceresource, Enabled = false });
                        // The placeholder is added with Enabled false, and the list is then
                        // re-sorted with CompareTo so the new entry takes its sorted place instead
                        // of staying last.
                        objInterdeviceModel.ConnectedDevices.Sort((a, b) => a.CompareTo(b));
                    }
                    // Because a missing device was just added, this lookup finds an entry for the
                    // stored ids. IsSelectedDeviceMapped is true on this path and false in the
                    // empty-assignment path below.
                    objInterdeviceModel.SelectedDevice = objInterdeviceModel.ConnectedDevices.FirstOrDefault(p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1]));
                    objInterdeviceModel.IsSelectedDeviceMapped = true;
                    // The option is a new InterdeviceOptions holding only the text of field 2. It
                    // is compared with the localized option names exactly, case included, to
                    // decide how fields 3 and later are read; an option matching none of them
                    // reads nothing further.
                    objInterdeviceModel.SelectedOption = new InterdeviceOptions { Option = assignmentValue[2] };
                    if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                    {
                        // Field 3 names the sensitivity type. Unlike the standalone sensitivity
                        // branch there is no fallback to the first type, so an unmatched name
                        // leaves SelectedType as whatever Find returns for no match. For the
                        // clutch type, fields 4 to 6 give the enabled flag, X and Y, as in
                        // '…|<clutch text>|False|400|400'.
                        objInterdeviceModel.ObjSensitivityModel.SelectedType = objInterdeviceModel.ObjSensitivityModel.SensitivityTypes.Find(a => a.Type.ToUpper() == assignmentValue[3].ToUpper());
                        if (assignmentValue[3].ToUpper() == Application.Current.TryFindResource("Sensitivity_Clutch").ToString().ToUpper())
                        {
                            objInterdeviceModel.ObjSensitivityModel.Stage.IsXYSensitivityEnabled = Convert.ToBoolean(assignmentValue[4]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.XValue = Convert.ToInt32(assignmentValue[5]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.YValue = Convert.ToInt32(assignmentValue[6]);
                        }
                    }
                    else if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                    {
                        // Field 3 is a fixed tag that is not localized, and a tag other than the
                        // two cases leaves the action as it was.
                        switch (assignmentValue[3])
                        {
                            case "SWITCHKEYMAP":
                                // SWITCHKEYMAP reads a keymapping GUID from field 4; the
                                // Keymapping built here carries only that Id.
                                objInterdeviceModel.SelectedKeyMappingProfile = new Keymapping() { Id = new Guid(assignmentValue[4]) };
                                objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHKEYMAP;
                                // Exactly six fields mean field 5 holds a lightpac GUID, which
                                // also sets SwitchLightpacsKeymap; the LightingEffects built here
                                // carries only that Guid.
                                if (assignmentValue.Length == 6)
                                {
                                    objInterdeviceModel.SelectedLightPac = new Contract.LightingEffectsLib.LightingEffects { Guid = new Guid(assignmentValue[5]) };
                                    objInterdeviceModel.SwitchLightpacsKeymap = true;
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHKEYMAP;
                                }
                                break;
                            case "KEYMAPNAVIGATION":
                                // KEYMAPNAVIGATION compares field 4 with the localized name of
                                // each navigation action, and text that matches none leaves
                                // SelectedProfileAction as the model had it.
                                if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.SWITCH_KEYMAP_NEXT))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCH_KEYMAP_NEXT;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.SWITCH_KEYMAP_PRELOAD))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCH_KEYMAP_PRELOAD;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.SWITCH_KEYMAP_PREVIOUS))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCH_KEYMAP_PREVIOUS;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.EXIT_KEYMAP))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.EXIT_KEYMAP;
                                }
                                break;
                        }
                    }
                    else if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                    {

                        // Profile options follow the same scheme: PROFILENAVIGATION matches field
                        // 4 against localized navigation names, and any other tag leaves the
                        // action untouched.
                        switch (assignmentValue[3])
                        {
                            case "PROFILENAVIGATION":
                                // The four GOTO names are compared exactly as localized text, so a
                                // stored value written under another language matches none of
                                // them.
                                if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_NEXT))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_NEXT;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_PRELOAD))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_PRELOAD;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_PREVIOUS))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_PREVIOUS;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_CURRENT))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_CURRENT;
                                }
                                break;
                            case "SWITCHPROFILE":
                                // SWITCHPROFILE reads a profile GUID from field 4. An optional
                                // lightpac GUID in field 5 is read only when there are exactly six
                                // fields, and it sets SwitchLightpacsProfile.
                                objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHPROFILE;
                                objInterdeviceModel.SelectedProfile = new Contract.Common.Profile { ProfileId = new Guid(assignmentValue[4]) };
                                if (assignmentValue.Length == 6)
                                {
                                    objInterdeviceModel.SelectedLightPac = new Contract.LightingEffectsLib.LightingEffects { Guid = new Guid(assignmentValue[5]) };
                                    objInterdeviceModel.SwitchLightpacsProfile = true;
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // With no stored assignment the first connected device is preselected, or null
                    // when no device is connected, and no action is chosen.
                    objInterdeviceModel.SelectedDevice = objInterdeviceModel.ConnectedDevices.FirstOrDefault();
                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.None;
                    objInterdeviceModel.IsSelectedDeviceMapped = false;
                }

                // The warning is shown for every interdevice assignment, whether stored or new.
                InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                // The two models each come from their own Copy call, and the handler below is
                // attached to the Copy held in GetSetObjIBaseModel rather than to
                // objInterdeviceModel, so only changes made through GetSetObjIBaseModel reach that
                // handler.
                GetSetObjIBaseModel = objInterdeviceModel.Copy();
                oldButtonActionBaseModel = objInterdeviceModel.Copy();
                ((InterdeviceModel)GetSetObjIBaseModel).PropertyChanged += InterdeviceModel_PropertyChanged;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MACRO").ToString().ToUpper()))
            {
                // Macro assignments are handled entirely by UpdateMacroSettings, which receives
                // the raw assignment text.
                UpdateMacroSettings(assignment);
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_SWITCH_PROFILE").ToString().ToUpper()))
            {
                SwitchProfileModel objSwitchProfileModel = new SwitchProfileModel();

                // Candidate profiles are those of the current device's handle with
                // objCurrentSelectedProfile removed. Remove finds that entry through the list's
                // own equality rules, and if nothing matches, the list keeps all profiles.
                objSwitchProfileModel.AllProfiles = objProfileControllerClient.GetProfilesByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                objSwitchProfileModel.AllProfiles.Remove(objCurrentSelectedProfile);
                objSwitchProfileModel.SwitchLightpacsProfile = false;

                // Profiles are sorted by name and the first one is preselected. With no other
                // profile, SelectedProfile keeps its initial value and CanSwitchProfiles is tagged
                // below.
                if (objSwitchProfileModel.AllProfiles.Count > 0)
                {
                    objSwitchProfileModel.AllProfiles = objSwitchProfileModel.AllProfiles.OrderBy(q => q.Name).ToList<Contract.Common.Profile>();
                    objSwitchProfileModel.SelectedProfile = objSwitchProfileModel.AllProfiles[0];
                }

                // A stored assignment is first compared with the localized names of the four
                // navigation actions. Only non-empty text that matches none of them is parsed as a
                // direct profile switch.
                if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_NEXT))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_NEXT;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_PRELOAD))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_PRELOAD;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_PREVIOUS))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_PREVIOUS;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.GOTO_CURRENT))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.GOTO_CURRENT;
                }
                else if (!string.IsNullOrEmpty(assignment))
                {
                    // A direct switch is '|'-separated with the profile GUID in field 1 and an
                    // optional lightpac GUID in field 2, and field 0 is not read. Example:
                    // 'x|<profile guid>|<lightpac guid>' selects that profile if it is in
                    // AllProfiles and turns SwitchLightpacsProfile on. A GUID not found in the
                    // sorted list leaves SelectedProfile null.
                    var result = assignment.Split('|');

                    objSwitchProfileModel.SelectedProfile = objSwitchProfileModel.AllProfiles.FirstOrDefault(P => P.ProfileId == new Guid(result[1]));
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SWITCHPROFILE;

                    if (result.Count() > 2)
                    {
                        objSwitchProfileModel.SwitchLightpacsProfile = true;
                        // The lightpac is looked up in the model's own LightPacs list; a GUID with
                        // no match leaves SelectedLightPac null while SwitchLightpacsProfile stays
                        // true.
                        objSwitchProfileModel.SelectedLightPac = objSwitchProfileModel.LightPacs.FirstOrDefault(x => x.Guid == new Guid(result[2]));
                    }
                }

                GetSetObjIBaseModel = objSwitchProfileModel;
                oldButtonActionBaseModel = ((SwitchProfileModel)GetSetObjIBaseModel).Copy();
                // An empty candidate list changes the tag to CanSwitchProfiles; otherwise it stays
                // None as reset at the top.
                CanSwitchProfiles.Tag = objSwitchProfileModel.AllProfiles.Count > 0 ? CanSwitchProfilesMessage.None : CanSwitchProfilesMessage.CanSwitchProfiles;

                // The handler and the warning both depend on a profile being selected: with
                // SelectedProfile null, no handler is attached and no warning is shown.
                if (objSwitchProfileModel.SelectedProfile != null)
                {
                    ((SwitchProfileModel)GetSetObjIBaseModel).PropertyChanged += SwitchProfileModel_PropertyChanged;
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_Switch").ToString().ToUpper()))
            {
                SwitchLightingModel objSwitchLightingModel = new SwitchLightingModel();
                // The lightpac list comes from objLightPacks. When it has entries, the lightpac
                // that effectsClient reports as active is preselected. A stored assignment then
                // overrides that by exact Name match, and a name matching nothing leaves
                // SelectedLightpac null.
                objSwitchLightingModel.AllLightpacs = objLightPacks;
                if (objSwitchLightingModel.AllLightpacs != null && objSwitchLightingModel.AllLightpacs.Count > 0)
                {
                    objSwitchLightingModel.SelectedLightpac = effectsClient.GetActiveLightPacSync();
                }
                if (assignment != string.Empty)
                {
                    objSwitchLightingModel.SelectedLightpac = objLightPacks.FirstOrDefault(P => P.Name == assignment);
                }
                
                GetSetObjIBaseModel = objSwitchLightingModel;
                oldButtonActionBaseModel = ((SwitchLightingModel)GetSetObjIBaseModel).Copy();
                // An empty lightpac list tags CanSwitchLightpacs; a non-empty one leaves None.
                CanSwitchProfiles.Tag = objSwitchLightingModel.AllLightpacs.Count > 0 ? CanSwitchProfilesMessage.None : CanSwitchProfilesMessage.CanSwitchLightpacs;
                // Only a selected lightpac gets the handler and an IsValid check, through a
                // SwitchLightingGroup Mapping that carries that lightpac.
                if (objSwitchLightingModel.SelectedLightpac != null)
                {
                    ((SwitchLightingModel)GetSetObjIBaseModel).PropertyChanged += SwitchLightingModel_PropertyChanged;
                    Contract.MappingsLib.Mapping tempMapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.SwitchLightingGroup, LightpacGroup = objSwitchLightingModel.SelectedLightpac };
                    if (!IsValid(tempMapping))
                    {
                        InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                    }
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_LAUNCH_PROGRAM").ToString().ToUpper()))
            {
                LaunchProgramsModel objLaunchProgramsModel = new LaunchProgramsModel();
                if (assignment != string.Empty)
                {
                    // An assignment ending in '.exe', ignoring case, is taken as a program path;
                    // any other non-empty text is taken as a site address. For example 'App.EXE'
                    // selects the program option, and the two Selected flags are always set
                    // opposite to each other.
                    if (assignment.ToLower().EndsWith(".exe"))
                    {
                        objLaunchProgramsModel.ProgramPath = assignment;
                        objLaunchProgramsModel.SelectedProgram = true;
                        objLaunchProgramsModel.SelectedWebsite = false;
                    }
                    else
                    {
                        objLaunchProgramsModel.SiteAddress = assignment;
                        objLaunchProgramsModel.SelectedProgram = false;
                        objLaunchProgramsModel.SelectedWebsite = true;
                    }
                }
                // The live model is a new LaunchProgramsModel given the four parsed values one by
                // one, so it is a separate object from objLaunchProgramsModel.
                // oldButtonActionBaseModel is first set to a new model and then replaced by Copy
                // of the parsed one, so it holds that Copy afterwards. No change handler is
                // attached for this function.
                GetSetObjIBaseModel = new LaunchProgramsModel();
                oldButtonActionBaseModel = new LaunchProgramsModel();
                ((LaunchProgramsModel)GetSetObjIBaseModel).ProgramPath = objLaunchProgramsModel.ProgramPath;
                ((LaunchProgramsModel)GetSetObjIBaseModel).SelectedProgram = objLaunchProgramsModel.SelectedProgram;
                ((LaunchProgramsModel)GetSetObjIBaseModel).SiteAddress = objLaunchProgramsModel.SiteAddress;
                ((LaunchProgramsModel)GetSetObjIBaseModel).SelectedWebsite = objLaunchProgramsModel.SelectedWebsite;                                 
                oldButtonActionBaseModel = objLaunchProgramsModel.Copy(); 
                // Launch-program assignments always show the warning, with no IsValid check.
                InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper()))
            {
                MultimediaModel objMultimediaModel = new MultimediaModel();
                if (assignment != string.Empty)
                {
                    // The assignment is matched case-insensitively against each function's
                    // Function text. With no match, the model's default function stays selected.
                    objMultimediaModel.SelectedFunction = objMultimediaModel.MultimediaFunctions.Find(a => a.Function.ToUpper() == assignment.ToUpper()) ?? objMultimediaModel.SelectedFunction;
                }
                GetSetObjIBaseModel = objMultimediaModel;
                oldButtonActionBaseModel = ((MultimediaModel)GetSetObjIBaseModel).Copy();
                ((MultimediaModel)GetSetObjIBaseModel).PropertyChanged += MultimediaModel_PropertyChanged;
                // Multimedia Ids 0 to 9 each pick one MultimediaAssignment for the IsValid check,
                // for example Id 2 gives PLAY_OR_PAUSE and Id 6 gives MUTE; other Ids leave the
                // Mapping's value as constructed.
                Contract.MappingsLib.Mapping temp_Mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.MultimediaGroup };
                if (objMultimediaModel.SelectedFunction.Id == 0)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MEDIA_NEXT;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 1)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MEDIA_PREVIOUS;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 2)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.PLAY_OR_PAUSE;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 3)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.STOP;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 4)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.INCREASE_VOLUME;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 5)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.DECREASE_VOLUME;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 6)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MUTE;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 7)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.CTRL_PANEL;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 8)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.HOME_PAGE;
                }
                else if (objMultimediaModel.SelectedFunction.Id == 9)
                {
                    temp_Mapping.MultimediaGroup.MultimediaAssignment = Contract.MappingsLib.MultimediaAssignment.MY_PICTURES;
                }
                if (!IsValid(temp_Mapping))
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_8_CHARMS").ToString().ToUpper()))
            {
                Windows8CharmsModel objWindows8CharmsModel = new Windows8CharmsModel();
                if (assignment != string.Empty)
                {
                    // The assignment is matched case-insensitively by charm Name. With no match,
                    // the model's default charm stays selected.
                    objWindows8CharmsModel.SelectedCharm = objWindows8CharmsModel.CharmsList.Find(a => a.Name.ToUpper() == assignment.ToUpper()) ?? objWindows8CharmsModel.SelectedCharm;
                }
                GetSetObjIBaseModel = objWindows8CharmsModel;
                oldButtonActionBaseModel = ((Windows8CharmsModel)GetSetObjIBaseModel).Copy();
                ((Windows8CharmsModel)GetSetObjIBaseModel).PropertyChanged += Window8CharmsModel_PropertyChanged;
                // Each charm Id listed below picks one Windows8CharmsAssignment, for example Id 12
                // gives METROSETTINGS. Any Id not listed leaves the Mapping's value as constructed
                // before IsValid runs.
                Contract.MappingsLib.Mapping temp_Mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.Windows8CharmsGroup };
                if (objWindows8CharmsModel.SelectedCharm.Id == 0)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.SEARCH;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 1)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.SHARE;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 2)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.DEVICE;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 3)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.SETTINGS;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 4)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.APPS;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 5)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.START;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 6)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.CHARMSBAR;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 7)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.SEMANTIC_ZOOMIN;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 8)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.SEMANTIC_ZOOMOUT;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 9)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.METROSEARCH;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 10)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.METROSHARE;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 12)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.METROSETTINGS;
                }
                else if (objWindows8CharmsModel.SelectedCharm.Id == 13)
                {
                    temp_Mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Contract.MappingsLib.Windows8CharmsAssignment.METROSEMANTICZOOM;
                }
                if (!IsValid(temp_Mapping))
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_SHORTCUTS").ToString().ToUpper()))
            {
                WindowsShortcutsModel objWindowsShortcutsModel = new WindowsShortcutsModel();
                if (assignment != string.Empty)
                {
                    // The assignment is matched case-insensitively against each entry's Shourtcut
                    // text. With no match, the model's default shortcut stays selected.
                    objWindowsShortcutsModel.SelectedShortcut = objWindowsShortcutsModel.ShortcutsList.Find(a => a.Shourtcut.ToUpper() == assignment.ToUpper()) ?? objWindowsShortcutsModel.SelectedShortcut;
                }
                GetSetObjIBaseModel = objWindowsShortcutsModel;
                oldButtonActionBaseModel = ((WindowsShortcutsModel)GetSetObjIBaseModel).Copy();
                ((WindowsShortcutsModel)GetSetObjIBaseModel).PropertyChanged += WindowShortcutsModel_PropertyChanged;
                // Shortcut Ids are tested out of numeric order (1, 2, then 25 down to 19, then 3
                // to 14), but each Id maps to exactly one assignment, so the order does not change
                // the result. For example Id 21 gives ENABLE and Id 11 gives PASTE, and unlisted
                // Ids leave the Mapping's value as constructed.
                Contract.MappingsLib.Mapping temp_Mapping = new Contract.MappingsLib.Mapping() { MappingGroup = Contract.MappingsLib.MappingGroup.WindowsShortcutGroup };
                if (objWindowsShortcutsModel.SelectedShortcut.Id == 1)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.VOLUME_CTRL;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 2)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.CORTANA;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 25)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.GENERIC_LABEL;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 24)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.CUSTOM_LABEL;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 23)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.PERTOUCH;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 22)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.FINGER;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 21)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.ENABLE;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 20)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.DISABLE;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 19)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.TOGGLE;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 3)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.RECENT;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 4)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.MUTE;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 5)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.HOME;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 6)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SPEECH;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 7)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.LOCK;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 8)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.MAGNIFY;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 9)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.MINIMIZE;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 10)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.SHOWDESKTOP;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 11)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.PASTE;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 12)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.COPY;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 13)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.CUT;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 14)
                {
                    temp_Mapping.WindowsShortcutGroup.WindowsShortcutAssignment = Contract.MappingsLib.WindowsShortcutAssignment.UNDO;
                }
                if (!IsValid(temp_Mapping))
                {
                    InvalidOBMFunctionMsg.Visibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_DISABLE").ToString().ToUpper()))
            {
                // Disable needs no assignment data, so the model is stored as built and no handler
                // or warning is set.
                DisableModel objDisableModel = new DisableModel();
                GetSetObjIBaseModel = objDisableModel;
                oldButtonActionBaseModel = ((DisableModel)GetSetObjIBaseModel).Copy();
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_IXTELIN_HYPERSHIFT").ToString().ToUpper()))
            {
                // Hypershift likewise does not read the assignment text, and no handler or IsValid
                // check is attached.
                HypershiftModel objHypershift = new HypershiftModel();
                GetSetObjIBaseModel = objHypershift;
                oldButtonActionBaseModel = ((HypershiftModel)GetSetObjIBaseModel).Copy();
                // The razerhypershift panel is made visible here; the next call hides it again.
                razerhypershift.Visibility = Visibility.Visible;
            }
            else
            {
                // A choice matching no resource name gets a fresh DefaultModel for both the live
                // and the stored model, built separately rather than through Copy, and no warning
                // is shown.
                GetSetObjIBaseModel = new DefaultModel();
                oldButtonActionBaseModel = new DefaultModel();
            }

        }
    }
}
