// Stand-in for the host's assignment models (Ixtelin.Synapse3.Model): each notifies its
// property changes and copies itself; the option lists carry the ids that the screen's branches
// expect. One language only, so UpdateTranslations has nothing to re-read.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Contract.Common;
using Contract.KeymappingsLib;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.Model
{
    public interface IBaseModel
    {
        void UpdateTranslations();
    }

    /// <summary>Property-change plumbing shared by the stand-in models.</summary>
    public abstract class NotifyingModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>A copy of the model's values, with no listeners of its own.</summary>
        public IBaseModel Copy()
        {
            NotifyingModel copy = (NotifyingModel)MemberwiseClone();
            copy.PropertyChanged = null;
            copy.CopyParts();
            return (IBaseModel)copy;
        }

        protected virtual void CopyParts() { }

        public virtual void UpdateTranslations() { }
    }

    public class TurboModeModel { }

    public class ButtonModel : NotifyingModel
    {
        string buttonName, functionName, assignmentValue;
        bool isFocused, isInterDeviceNotConnected;

        public string ButtonKey { get; set; }
        public string ButtonName { get { return buttonName; } set { Set(ref buttonName, value); } }
        public string FunctionName { get { return functionName; } set { Set(ref functionName, value); } }
        public string AssignmentValue { get { return assignmentValue; } set { Set(ref assignmentValue, value); } }
        public bool IsFocused { get { return isFocused; } set { Set(ref isFocused, value); } }
        public bool IsInterDeviceNotConnected { get { return isInterDeviceNotConnected; } set { Set(ref isInterDeviceNotConnected, value); } }
        public IBaseModel ButtonAssignmentModel { get; set; }
    }

    public class ButtonGroup
    {
        public string GroupName { get; set; }
        public List<ButtonModel> ButtonList { get; set; } = new List<ButtonModel>();
    }

    public class DefaultModel : NotifyingModel, IBaseModel
    {
        string defaultKey;
        public string DefaultKey { get { return defaultKey; } set { Set(ref defaultKey, value); } }

        public void UpdateTranslations(string buttonName)
        {
            DefaultKey = buttonName;
        }
    }

    public class FunctionOption
    {
        public int Id { get; set; }
        public string Function { get; set; }
    }

    public class MouseFunctionModel : NotifyingModel, IBaseModel
    {
        FunctionOption selectedFunction;
        public List<FunctionOption> Functions { get; } = Options("Left Click", "Right Click", "Middle Click", "Backward", "Forward", "Scroll Up", "Scroll Down", "Scroll Left", "Scroll Right", "Tilt");
        public FunctionOption SelectedFunction { get { return selectedFunction; } set { Set(ref selectedFunction, value); } }

        public MouseFunctionModel() { selectedFunction = Functions[0]; }

        internal static List<FunctionOption> Options(params string[] names)
        {
            return names.Select((n, i) => new FunctionOption { Id = i, Function = n }).ToList();
        }
    }

    public class MultimediaModel : NotifyingModel, IBaseModel
    {
        FunctionOption selectedFunction;
        public List<FunctionOption> MultimediaFunctions { get; } = MouseFunctionModel.Options("Next Track", "Previous Track", "Play / Pause", "Stop", "Volume Up", "Volume Down", "Mute", "Control Panel", "Home Page", "My Pictures");
        public FunctionOption SelectedFunction { get { return selectedFunction; } set { Set(ref selectedFunction, value); } }

        public MultimediaModel() { selectedFunction = MultimediaFunctions[0]; }
    }

    public class CharmOption
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Windows8CharmsModel : NotifyingModel, IBaseModel
    {
        CharmOption selectedCharm;
        public List<CharmOption> CharmsList { get; } = new[] { "Search", "Share", "Devices", "Settings", "Apps", "Start", "Charms Bar", "Semantic Zoom In", "Semantic Zoom Out", "Metro Search", "Metro Share", null, "Metro Settings", "Metro Semantic Zoom" }
            .Select((n, i) => new CharmOption { Id = i, Name = n }).Where(c => c.Name != null).ToList();
        public CharmOption SelectedCharm { get { return selectedCharm; } set { Set(ref selectedCharm, value); } }

        public Windows8CharmsModel() { selectedCharm = CharmsList[0]; }
    }

    public class ShortcutOption
    {
        public int Id { get; set; }
        public string Shourtcut { get; set; }
    }

    public class WindowsShortcutsModel : NotifyingModel, IBaseModel
    {
        ShortcutOption selectedShortcut;
        public List<ShortcutOption> ShortcutsList { get; } = new[] { null, "Volume Control", "Cortana", "Recent", "Mute", "Home", "Speech", "Lock", "Magnify", "Minimize", "Show Desktop", "Paste", "Copy", "Cut", "Undo", null, null, null, null, "Toggle", "Disable", "Enable", "Finger", "Per Touch", "Custom Label", "Generic Label" }
            .Select((n, i) => new ShortcutOption { Id = i, Shourtcut = n }).Where(s => s.Shourtcut != null).ToList();
        public ShortcutOption SelectedShortcut { get { return selectedShortcut; } set { Set(ref selectedShortcut, value); } }

        public WindowsShortcutsModel() { selectedShortcut = ShortcutsList[0]; }
    }

    public class KeyboardFunctionModel : NotifyingModel, IBaseModel
    {
        string rebindKeyTo;
        public string RebindKeyTo
        {
            get { return rebindKeyTo; }
            set { Set(ref rebindKeyTo, value); Ixtelin.Synapse3.ButtonAssignment.KeyboardFunctionCommon.KeyChanged(value); }
        }
    }

    public class TextFunctionModel : NotifyingModel, IBaseModel
    {
        string textValue;
        public string TextValue { get { return textValue; } set { Set(ref textValue, value); } }
    }

    public class SensitivityType
    {
        public int TypeId { get; set; }
        public string Type { get; set; }
    }

    public class SensitivityStage : NotifyingModel
    {
        bool isXYSensitivityEnabled;
        int xValue = 800, yValue = 800;
        public bool IsXYSensitivityEnabled { get { return isXYSensitivityEnabled; } set { Set(ref isXYSensitivityEnabled, value); } }
        public int XValue { get { return xValue; } set { Set(ref xValue, value); } }
        public int YValue { get { return yValue; } set { Set(ref yValue, value); } }
    }

    public class SensitivityModel : NotifyingModel, IBaseModel
    {
        SensitivityType selectedType;

        /// <summary>In the Hypershift layer the external clutch (TypeId 3) is not offered.</summary>
        public SensitivityModel(bool isDualMode)
        {
            SensitivityTypes = new[] { "Polling Rate", "Sensitivity Stage Up", "Sensitivity Stage Down", "External Clutch", Application.Current?.TryFindResource("Sensitivity_Clutch") as string ?? "Clutch", "Reporting Rate" }
                .Select((n, i) => new SensitivityType { TypeId = i, Type = n }).Where(t => !(isDualMode && t.TypeId == 3)).ToList();
            Stage.PropertyChanged += (s, e) => Set(ref selectedType, selectedType, nameof(Stage));
        }

        public List<SensitivityType> SensitivityTypes { get; }
        public SensitivityType SelectedType { get { return selectedType; } set { Set(ref selectedType, value); } }
        public SensitivityStage Stage { get; private set; } = new SensitivityStage();

        protected override void CopyParts()
        {
            SensitivityStage stage = Stage;
            Stage = new SensitivityStage { IsXYSensitivityEnabled = stage.IsXYSensitivityEnabled, XValue = stage.XValue, YValue = stage.YValue };
            Stage.PropertyChanged += (s, e) => Set(ref selectedType, selectedType, nameof(Stage));
        }
    }

    public enum InterDevice_ProfileNavigationAssignment
    {
        None, SWITCHKEYMAP, SWITCH_KEYMAP_NEXT, SWITCH_KEYMAP_PRELOAD, SWITCH_KEYMAP_PREVIOUS, EXIT_KEYMAP,
        SWITCHPROFILE, GOTO_NEXT, GOTO_PRELOAD, GOTO_PREVIOUS, GOTO_CURRENT
    }

    public class InterdeviceOptions
    {
        public string Option { get; set; }
    }

    public class ConnectedDevice
    {
        public Device Device { get; set; }
        public bool Enabled { get; set; }

        public int CompareTo(ConnectedDevice other)
        {
            return string.Compare(Device.Name, other.Device.Name, StringComparison.CurrentCulture);
        }
    }

    public class InterdeviceModel : NotifyingModel, IBaseModel
    {
        ConnectedDevice selectedDevice;
        InterdeviceOptions selectedOption;
        InterDevice_ProfileNavigationAssignment selectedProfileAction;
        bool switchLightpacsKeymap, switchLightpacsProfile;

        public InterdeviceModel(bool isDualMode)
        {
            ObjSensitivityModel = new SensitivityModel(isDualMode);
        }

        public List<ConnectedDevice> ConnectedDevices { get; set; } = new List<ConnectedDevice>();
        public bool ValuesToBeLoaded { get; set; }
        public bool IsSelectedDeviceMapped { get; set; }
        public ConnectedDevice SelectedDevice { get { return selectedDevice; } set { Set(ref selectedDevice, value); } }
        public InterdeviceOptions SelectedOption { get { return selectedOption; } set { Set(ref selectedOption, value); } }
        public SensitivityModel ObjSensitivityModel { get; private set; }
        public Keymapping SelectedKeyMappingProfile { get; set; }
        public InterDevice_ProfileNavigationAssignment SelectedProfileAction { get { return selectedProfileAction; } set { Set(ref selectedProfileAction, value); } }
        public LightingEffects SelectedLightPac { get; set; }
        public Profile SelectedProfile { get; set; }
        public bool SwitchLightpacsKeymap { get { return switchLightpacsKeymap; } set { Set(ref switchLightpacsKeymap, value); } }
        public bool SwitchLightpacsProfile { get { return switchLightpacsProfile; } set { Set(ref switchLightpacsProfile, value); } }

        protected override void CopyParts()
        {
            ObjSensitivityModel = (SensitivityModel)ObjSensitivityModel.Copy();
        }
    }

    public class SwitchProfileModel : NotifyingModel, IBaseModel
    {
        Profile selectedProfile;
        InterDevice_ProfileNavigationAssignment selectedProfileAction;
        LightingEffects selectedLightPac;
        bool switchLightpacsProfile;

        public List<Profile> AllProfiles { get; set; } = new List<Profile>();
        public IEnumerable<LightingEffects> LightPacs { get; } = new LightingEffectsClient().LoadLightPacsSync();
        public Profile SelectedProfile { get { return selectedProfile; } set { Set(ref selectedProfile, value); } }
        public InterDevice_ProfileNavigationAssignment SelectedProfileAction { get { return selectedProfileAction; } set { Set(ref selectedProfileAction, value); } }
        public LightingEffects SelectedLightPac { get { return selectedLightPac; } set { Set(ref selectedLightPac, value); } }
        public bool SwitchLightpacsProfile { get { return switchLightpacsProfile; } set { Set(ref switchLightpacsProfile, value); } }
    }

    public class SwitchLightingModel : NotifyingModel, IBaseModel
    {
        LightingEffects selectedLightpac;
        public List<LightingEffects> AllLightpacs { get; set; }
        public LightingEffects SelectedLightpac { get { return selectedLightpac; } set { Set(ref selectedLightpac, value); } }
    }

    public class LaunchProgramsModel : NotifyingModel, IBaseModel
    {
        string programPath, siteAddress;
        bool selectedProgram, selectedWebsite;
        public string ProgramPath { get { return programPath; } set { Set(ref programPath, value); } }
        public bool SelectedProgram { get { return selectedProgram; } set { Set(ref selectedProgram, value); } }
        public string SiteAddress { get { return siteAddress; } set { Set(ref siteAddress, value); } }
        public bool SelectedWebsite { get { return selectedWebsite; } set { Set(ref selectedWebsite, value); } }
    }

    public class DisableModel : NotifyingModel, IBaseModel { }

    public class HypershiftModel : NotifyingModel, IBaseModel { }

    public enum PlayBackOptionsEnum { DelayOnce, DisableWhileToggled, HoldToRepeat, Joystick8Wayds }

    public class PlaybackOption
    {
        public int Id { get; set; }
        public string Option { get; set; }
    }

    public class MacrosConfigrationModel : NotifyingModel, IBaseModel
    {
        Macro selectedMacro;
        PlaybackOption selectedPlybackOption;
        short repeatCount = 1;

        public List<Macro> AvailableMacros { get; set; } = new List<Macro>();
        public ObservableCollection<PlaybackOption> PlaybackOptions { get; private set; } = new ObservableCollection<PlaybackOption>
        {
            new PlaybackOption { Id = (int)MacroPlaybackOption.DelayOnce, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.DelayOnce) },
            new PlaybackOption { Id = (int)MacroPlaybackOption.DisableWhileTriggerOn, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.DisableWhileToggled) },
            new PlaybackOption { Id = (int)MacroPlaybackOption.DoWhileTriggerOn, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.HoldToRepeat) },
            new PlaybackOption { Id = (int)MacroPlaybackOption.DoTimes, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.Joystick8Wayds) }
        };
        public Macro SelectedMacro { get { return selectedMacro; } set { Set(ref selectedMacro, value); } }
        public PlaybackOption SelectedPlybackOption { get { return selectedPlybackOption; } set { Set(ref selectedPlybackOption, value); } }
        public short RepeatCount { get { return repeatCount; } set { Set(ref repeatCount, value); } }

        protected override void CopyParts()
        {
            PlaybackOptions = new ObservableCollection<PlaybackOption>(PlaybackOptions);
        }
    }

    public class PluginModel
    {
        public string Name { get; set; }
        public string PluginCode { get; set; }
        public string Type { get; set; }
    }
}
