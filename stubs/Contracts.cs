// Stand-in for the host service's contracts (Contract.*): the data that the screen exchanges
// with the host's clients. Only the members that the screen uses are here.
using System;
using System.Collections.Generic;

namespace Contract.Common
{
    /// <summary>A device as the host service names it.</summary>
    public class Device
    {
        public ushort Product_ID { get; set; }
        public ushort Edition_ID { get; set; }
        public string Name { get; set; }
        public int Handle { get; set; }
    }

    public class Profile
    {
        public Guid ProfileId { get; set; }
        public string Name { get; set; }
    }
}

namespace Contract.LightingEffectsLib
{
    public class LightingEffects
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
    }
}

namespace Contract.KeymappingsLib
{
    public class Keymapping
    {
        public Guid Id { get; set; }
    }
}

namespace Contract.DefaultMappingsLib
{
    public class DefaultMappings
    {
    }
}

namespace Contract.SwapMouseButtonsLib
{
    public class SwapMouseButtons
    {
        public Contract.Common.Device Device { get; set; }
        public bool RightHandedMouse { get; set; }
    }
}

namespace Contract.MacroLib
{
    public enum MacroType { Sequence }

    public class Macro
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public MacroType Type { get; set; }

        /// <summary>A macro is valid when it has a name and an id.</summary>
        public bool IsValid()
        {
            return Guid != Guid.Empty && !string.IsNullOrEmpty(Name);
        }
    }
}

namespace Contract.MappingsLib
{
    using Contract.LightingEffectsLib;

    // The names that mean one thing in the two vocabularies of the host share one value.
    public enum MappingGroup
    {
        Key, Logo, Macro,
        Mouse, MouseGroup = Mouse,
        Sensitivity, SensitivityGroup = Sensitivity,
        MediaKeys, MultimediaGroup = MediaKeys,
        SwitchLightingGroup, Windows8CharmsGroup, WindowsShortcutGroup, SwapMouserButton_Swap
    }

    public enum MouseAssignment
    {
        LeftClick, LEFT_BUTTON = LeftClick,
        RightClick, RIGHT_BUTTON = RightClick,
        MiddleClick, MIDDLE_BUTTON = MiddleClick,
        BackButton, BACKWARD = BackButton,
        ForwardButton, FORWARD = ForwardButton,
        Plus, Minus, DPI, SCROLL_UP, SCROLL_DOWN, SCROLL_LEFT, SCROLL_RIGHT, TILT
    }

    public enum SensitivityAssignment
    {
        ToggleForwardBack, ToggleUpDown, Toggle4Way, Toggle8Way,
        Clutch, CLUTCH = Clutch,
        POLLINGRATE, DPI, CPI, EXTERNALCLUTCH, REPORTINGRATE
    }

    public enum MultimediaAssignment
    {
        MediaNext, MEDIA_NEXT = MediaNext,
        MediaPrevious, MEDIA_PREVIOUS = MediaPrevious,
        MediaPlayPause, PLAY_OR_PAUSE = MediaPlayPause,
        MediaStop, STOP = MediaStop,
        MediaMute, MUTE = MediaMute,
        Email, WebBrowser, Calculator, INCREASE_VOLUME, DECREASE_VOLUME, CTRL_PANEL, HOME_PAGE, MY_PICTURES
    }

    public enum Windows8CharmsAssignment
    {
        SEARCH, SHARE, DEVICE, SETTINGS, APPS, START, CHARMSBAR, SEMANTIC_ZOOMIN, SEMANTIC_ZOOMOUT,
        METROSEARCH, METROSHARE, METROSETTINGS, METROSEMANTICZOOM
    }

    public enum WindowsShortcutAssignment
    {
        VOLUME_CTRL, CORTANA, GENERIC_LABEL, CUSTOM_LABEL, PERTOUCH, FINGER, ENABLE, DISABLE, TOGGLE, RECENT,
        MUTE, HOME, SPEECH, LOCK, MAGNIFY, MINIMIZE, SHOWDESKTOP, PASTE, COPY, CUT, UNDO
    }

    public enum MacroPlaybackOption { DoActual, DelayOnce, DisableWhileTriggerOn, DoWhileTriggerOn, DoTimes }

    public enum ExtendedKey { }

    public enum Modifier { }

    public class TurboMode
    {
        public bool IsTurbo { get; set; }
    }

    public class MouseGroupAssignment
    {
        public MouseAssignment MouseAssignment { get; set; }
        public TurboMode TurboMode { get; } = new TurboMode();
    }

    public class SensitivityGroupAssignment
    {
        public SensitivityAssignment SensitivityAssignment { get; set; }
    }

    public class MultimediaGroupAssignment
    {
        public MultimediaAssignment MultimediaAssignment { get; set; }
    }

    public class Windows8CharmsGroupAssignment
    {
        public Windows8CharmsAssignment Windows8CharmsAssignment { get; set; }
    }

    public class WindowsShortcutGroupAssignment
    {
        public WindowsShortcutAssignment WindowsShortcutAssignment { get; set; }
    }

    public class MacroGroupAssignment
    {
        public MacroPlaybackOption MacroPlaybackOption { get; set; }
    }

    /// <summary>
    /// One button's mapping: the groups that describe it for the device, and the stored pair
    /// (function name and assignment text) of a button of a profile on one layer.
    /// </summary>
    public class Mapping
    {
        public MappingGroup MappingGroup { get; set; }
        public MouseGroupAssignment MouseGroup { get; } = new MouseGroupAssignment();
        public SensitivityGroupAssignment SensitivityGroup { get; } = new SensitivityGroupAssignment();
        public MultimediaGroupAssignment MultimediaGroup { get; } = new MultimediaGroupAssignment();
        public Windows8CharmsGroupAssignment Windows8CharmsGroup { get; } = new Windows8CharmsGroupAssignment();
        public WindowsShortcutGroupAssignment WindowsShortcutGroup { get; } = new WindowsShortcutGroupAssignment();
        public MacroGroupAssignment MacroGroup { get; } = new MacroGroupAssignment();
        public LightingEffects LightpacGroup { get; set; }

        public Guid ProfileId { get; set; }
        public string ButtonKey { get; set; }
        public bool IsHyperShift { get; set; }
        public string Function { get; set; }
        public string Assignment { get; set; }
    }

    /// <summary>The stored mappings of a device.</summary>
    public class Mappings : List<Mapping>
    {
    }
}
