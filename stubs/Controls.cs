// Stand-ins for the configurator host's controls, editors and view models that the screen
// hosts. Each derives from the plain WPF control it stands for and does only what the screen
// asks of it; the device behind them is not rebuilt.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.CommonResources.Common
{
    public class RzSubMenuTabControl : TabControl { }

    public class RzTabItem : TabItem { }
}

namespace Ixtelin.Synapse3.TurboMode
{
    public class TurboModeControl : ContentControl { }
}

namespace Ixtelin.Synapse3.ProfileControl
{
    /// <summary>
    /// The host's profile selector. Opening its list, and each profile action of its menu, first
    /// asks the screen (InvokeProfileActions, true means cancel).
    /// </summary>
    public class ProfileDetails : ComboBox
    {
        public delegate void ReloadProfilesEvent();
        public delegate bool ProfileActionsDelegate();

        public event ReloadProfilesEvent ReloadProfiles;
        public event Action<bool> ResetProfile;
        public event ProfileActionsDelegate InvokeProfileActions;

        public ProfileDetails()
        {
            ContextMenu = new ContextMenu();
            AddAction("New profile", () =>
            {
                new ProfileControllerClient().AddProfile(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle, "Profile " + (Items.Count + 1));
                ReloadProfiles?.Invoke();
            });
            AddAction("Reset profile", () =>
            {
                new MappingClient().Reset(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle, ApplicationSetting.GetApplicationSettingInstance().ActiveProfile.ProfileId);
                ResetProfile?.Invoke(true);
            });
        }

        void AddAction(string header, Action action)
        {
            MenuItem item = new MenuItem { Header = header };
            item.Click += (s, e) =>
            {
                if (InvokeProfileActions?.Invoke() != true)
                {
                    action();
                }
            };
            ContextMenu.Items.Add(item);
        }

        protected override void OnDropDownOpened(EventArgs e)
        {
            base.OnDropDownOpened(e);
            if (InvokeProfileActions?.Invoke() == true)
            {
                IsDropDownOpen = false;
            }
        }

        /// <summary>Selects the profile by its name (the SelectedValuePath of the items).</summary>
        public void SetProfile(string name)
        {
            SelectedValue = name;
        }

        public bool IsEditProfileInFocus()
        {
            return IsEditable && IsKeyboardFocusWithin;
        }

        public void LostProfileEditFocus()
        {
            Keyboard.ClearFocus();
        }
    }
}

namespace Ixtelin.Synapse3.MouseUseControl
{
    /// <summary>The host's handedness switch: checked is right-handed.</summary>
    public class MouseUseControl : CheckBox
    {
        public delegate void SetMouseUseModeEvent(bool mode);

        public event SetMouseUseModeEvent SetMouseUseMode;

        bool settingValue;

        public MouseUseControl()
        {
            Content = "Right-handed";
            IsChecked = true;
        }

        public void SetMouseUseValue(bool isRightHanded)
        {
            settingValue = true;
            IsChecked = isRightHanded;
            settingValue = false;
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            if (!settingValue) SetMouseUseMode?.Invoke(true);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            if (!settingValue) SetMouseUseMode?.Invoke(false);
        }
    }
}

namespace Ixtelin.Synapse3.BatteryIndicator
{
    public class NewBatteryIndicator : ContentControl
    {
        public NewBatteryIndicator()
        {
            SetBinding(ContentProperty, "BatteryText");
        }
    }
}

namespace Ixtelin.Synapse3.BatteryIndicatorViewModel
{
    public class NewBatteryIndicatorViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string BatteryText { get; private set; }

        /// <summary>The device's battery is not read here: the indicator names the device only.</summary>
        public void LoadBatteryDetails(DeviceInfo device)
        {
            BatteryText = "Battery: " + device.Name;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BatteryText)));
        }
    }
}

namespace Ixtelin.Synapse3.DeviceControls
{
    /// <summary>A host control that loads a device's settings off the UI thread.</summary>
    public class DeviceSettingsControl : ContentControl
    {
        public void SetAndLoadDevice(DeviceInfo device)
        {
            Dispatcher.Invoke(() => Content = GetType().Name + ": " + device.Name);
        }
    }
}

namespace Ixtelin.Synapse3.NewMouseSensitivityControl
{
    public class NewMouseSensitivityControl : DeviceControls.DeviceSettingsControl { }
}

namespace Ixtelin.Synapse3.SensitivityPollingControl
{
    public class PollingPanel : ContentControl
    {
        public void LoadPollingRateList()
        {
            Dispatcher.Invoke(() => Content = new ComboBox { ItemsSource = new[] { 125, 500, 1000 }, SelectedIndex = 2 });
        }
    }
}

namespace Ixtelin.Synapse3.BlinkScrollLightControl
{
    public class BlinkScrollWheelLightControl : DeviceControls.DeviceSettingsControl { }
}

namespace Ixtelin.Synapse3.LowPowerModeEffects
{
    public class LowPowerModeEffects : DeviceControls.DeviceSettingsControl { }
}

namespace Ixtelin.Synapse3.CalibrationControlVM
{
    public class BaseCalibrationViewModel
    {
        public bool IsLoaded { get; private set; }

        public void OnLoad() { IsLoaded = true; }

        public void OnUnLoad() { IsLoaded = false; }
    }
}

namespace Ixtelin.Synapse3.CalibrationControlVM.Orca5
{
    public class Orca5CalibrationViewModel : BaseCalibrationViewModel
    {
        public Orca5CalibrationViewModel(DeviceInfo deviceInfo, ISensorCalibrationClientV2 client)
        {
            DeviceInfo = deviceInfo;
            Client = client;
        }

        public DeviceInfo DeviceInfo { get; }
        public ISensorCalibrationClientV2 Client { get; }
    }
}

namespace Ixtelin.Synapse3.CalibrationControl.Orca5
{
    public class Orca5CalibrationView : ContentControl
    {
        public Orca5CalibrationView()
        {
            SetBinding(ContentProperty, "DeviceInfo.Name");
        }
    }
}

namespace Ixtelin.Synapse3.ButtonAssignment
{
    using Ixtelin.Synapse3.ButtonAssignment.Helper;

    /// <summary>
    /// The host's keyboard-function helper: it reads a button's stored key and tells the screen,
    /// through the two actions, whether the key being edited differs from it.
    /// </summary>
    public class KeyboardFunctionCommon
    {
        static KeyboardFunctionCommon current;
        readonly Action enableSaveCancel, disableSaveCancel;
        string storedKey;

        public KeyboardFunctionCommon(Action enableSaveCancel, Action disableSaveCancel)
        {
            this.enableSaveCancel = enableSaveCancel;
            this.disableSaveCancel = disableSaveCancel;
        }

        public string GetKeyboardFunctionAssignmentValue(ButtonKeyAssignment button)
        {
            current = this;
            string function = Application.Current.TryFindResource("Function_KEYBOARD_FUNCTION") as string;
            Guid profileId = ApplicationSetting.GetApplicationSettingInstance().ActiveProfile.ProfileId;
            storedKey = new MappingClient().GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle)
                .Where(m => m.ProfileId == profileId && m.ButtonKey == button.ButtonKey && m.IsHyperShift == button.IsHyperShift && m.Function == function)
                .Select(m => m.Assignment).FirstOrDefault() ?? string.Empty;
            return storedKey;
        }

        internal static void KeyChanged(string key)
        {
            if (current == null) return;
            if (key == current.storedKey) current.disableSaveCancel(); else current.enableSaveCancel();
        }
    }

    public class LaunchProgram : UserControl
    {
        readonly TextBox programBox = new TextBox(), websiteBox = new TextBox();

        public LaunchProgram()
        {
            programBox.SetBinding(TextBox.TextProperty, "ProgramPath");
            websiteBox.SetBinding(TextBox.TextProperty, "SiteAddress");
            programBox.GotFocus += (s, e) => { ((LaunchProgramsModel)DataContext).SelectedProgram = true; ((LaunchProgramsModel)DataContext).SelectedWebsite = false; };
            websiteBox.GotFocus += (s, e) => { ((LaunchProgramsModel)DataContext).SelectedProgram = false; ((LaunchProgramsModel)DataContext).SelectedWebsite = true; };
            Content = new StackPanel { Children = { new Label { Content = "Program" }, programBox, new Label { Content = "Website" }, websiteBox } };
        }

        public bool IsWebsiteBoxFocused()
        {
            return websiteBox.IsKeyboardFocused;
        }
    }

    public class TextFunction : UserControl
    {
        readonly TextBox textBox = new TextBox();

        public TextFunction()
        {
            textBox.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("TextValue") { UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
            Content = textBox;
        }

        public bool IsTextBoxFocused()
        {
            return textBox.IsKeyboardFocused;
        }
    }
}

namespace Ixtelin.Synapse3.ButtonAssignment.Helper
{
    public class ButtonKeyAssignment
    {
        public string ButtonKey { get; set; }
        public bool IsHyperShift { get; set; }
    }
}

namespace Ixtelin.Synapse3.ButtonAssignmentFunctionHelper
{
    public static class ButtonAssignmentFunctionHelper
    {
        /// <summary>
        /// True when both models are there and differ by value: by type, or by a value of a
        /// property (entries and parts are compared by their own values; lists are not values).
        /// </summary>
        public static bool IsButtonAssignmentValueChanged(IBaseModel current, IBaseModel old)
        {
            return current != null && old != null && !SameValue(current, old, 0);
        }

        static bool SameValue(object a, object b, int depth)
        {
            if (a == null || b == null || a is string || a.GetType().IsValueType) return Equals(a, b);
            if (a.GetType() != b.GetType()) return false;
            if (depth > 3) return true;
            return a.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && (p.PropertyType == typeof(string) || !typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType)))
                .All(p => SameValue(p.GetValue(a), p.GetValue(b), depth + 1));
        }
    }
}

namespace Ixtelin.Synapse3.InterdeviceControl
{
    public static class InterdeviceHelper
    {
        /// <summary>The other plugged devices, each enabled.</summary>
        public static List<ConnectedDevice> GetConnectedDevices(bool includeCurrent)
        {
            ApplicationSetting setting = ApplicationSetting.GetApplicationSettingInstance();
            return setting.PlugedDevices.Where(d => includeCurrent || d != setting.CurrentDevice)
                .Select(d => new ConnectedDevice { Device = UtilityFunctions.ConvertDevice(d), Enabled = true }).OrderBy(d => d.Device.Name).ToList();
        }
    }
}

namespace Ixtelin.Synapse3.DynamicTabMenu
{
    /// <summary>The host's module menu; it shows the module that its view model names.</summary>
    public class TabMenu : ContentControl
    {
        public TabMenu()
        {
            SetBinding(ContentProperty, "CurentPlugin.Name");
        }
    }
}

namespace Ixtelin.Synapse3.ViewModel
{
    public class TabMenuVM : INotifyPropertyChanged
    {
        PluginModel curentPlugin;

        public event PropertyChangedEventHandler PropertyChanged;

        public PluginModel CurentPlugin
        {
            get { return curentPlugin; }
            set
            {
                // Before it navigates, the host asks the screen's registered check; true keeps the current module.
                if (UtilityFunctions.currentPluginCallBack?.Invoke(value) == true)
                {
                    return;
                }
                curentPlugin = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurentPlugin)));
            }
        }
    }
}
