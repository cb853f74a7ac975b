// Stand-in for the configurator host's common library (Ixtelin.Synapse3.Common): its settings,
// helpers, interfaces and constants, as far as the screen uses them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Contract.Common;

namespace Ixtelin.Synapse3.Common
{
    public interface CommonNavigationalPropertiesInterface { }

    public interface IMacro { }

    public interface ICustomizeView { }

    public interface ISensorCalibrationClientV2 : IDisposable { }

    /// <summary>The host's client of the sensor calibration service.</summary>
    public class SensorCalibrationV2Clientcs : ISensorCalibrationClientV2
    {
        public void Dispose()
        {
        }
    }

    public enum SynapseUiTheme { Dark, Light }

    public enum CallBackType { DirtyChangeHandling }

    public enum CommonFaceplateUIModelList { Macros, Lightpacs }

    public static class Constants
    {
        public const string IXTELIN_MACRO_MODULE = "MACROS_MODULE";
        public const string IXTELIN_LIGHTPACS_MODULE = "LIGHTPACS_MODULE";
        public const string MOUSE_BUTTON_4_CODE = "MOUSE_BUTTON_4";
        public const string MOUSE_BUTTON_5_CODE = "MOUSE_BUTTON_5";
        public const string LEFT_HAND_MOUSE_BUTTON_4_CODE = "LEFT_HAND_MOUSE_BUTTON_4";
        public const string LEFT_HAND_MOUSE_BUTTON_5_CODE = "LEFT_HAND_MOUSE_BUTTON_5";
    }

    /// <summary>A connected device as the host's settings hold it.</summary>
    public class DeviceInfo
    {
        public int Handle { get; set; }
        public string Name { get; set; }
        public ushort Product_ID { get; set; }
        public ushort Edition_ID { get; set; }
    }

    /// <summary>The host's application settings; the first-use flags are kept in a file.</summary>
    public class ApplicationSetting
    {
        static readonly string settingsFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ixtelin", "settings.txt");

        public static ApplicationSetting _instance = new ApplicationSetting();

        public static ApplicationSetting GetApplicationSettingInstance()
        {
            return _instance;
        }

        ApplicationSetting()
        {
            string[] saved = File.Exists(settingsFile) ? File.ReadAllLines(settingsFile) : new string[0];
            IsHypershiftFirstLoad = !saved.Contains("IsHypershiftFirstLoad=False");
            IsHybridStorageFirstLoad = !saved.Contains("IsHybridStorageFirstLoad=False");
            IsFirstLoad = !saved.Contains("IsFirstLoad=False");
        }

        internal void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(settingsFile));
            File.WriteAllLines(settingsFile, new[] { "IsHypershiftFirstLoad=" + IsHypershiftFirstLoad, "IsHybridStorageFirstLoad=" + IsHybridStorageFirstLoad, "IsFirstLoad=" + IsFirstLoad });
        }

        public DeviceInfo CurrentDevice { get; set; }
        public Profile ActiveProfile { get; set; }
        public ObservableCollection<DeviceInfo> PlugedDevices { get; } = new ObservableCollection<DeviceInfo>();
        public bool WindowsHighContrastTheme { get; set; }
        public bool IsHypershiftFirstLoad { get; set; }
        public bool IsHybridStorageFirstLoad { get; set; }
        public bool IsFirstLoad { get; set; }
        public bool IsBasicMode { get; set; }
        public string CurrentCulture { get; set; } = "en-US";

        /// <summary>The strings of the application's resources (one English dictionary here).</summary>
        public Dictionary<string, string> EnglishDictionary
        {
            get
            {
                return Application.Current.Resources.MergedDictionaries.SelectMany(d => d.Keys.OfType<string>().Select(k => new { k, v = d[k] as string }))
                    .Where(x => x.v != null).GroupBy(x => x.k).ToDictionary(g => g.Key, g => g.First().v);
            }
        }

        public Dictionary<string, string> OthersDictionary { get { return EnglishDictionary; } }
    }

    /// <summary>The host's navigation history, kept as a singleton.</summary>
    public class UserNavigationHistory
    {
        static readonly UserNavigationHistory instance = new UserNavigationHistory();

        public static UserNavigationHistory GetInstance()
        {
            return instance;
        }
    }

    public static class UtilityFunctions
    {
        public static List<Guid> OBMProcessingProfilesIds = new List<Guid>();
        public static List<string> OBMErrorsInfoList = new List<string>();
        public static List<string> profileNamesForErrorMsg = new List<string>();
        public static Dictionary<string, int> pluginListDictionary = new Dictionary<string, int>
        {
            { "MACROS", (int)CommonFaceplateUIModelList.Macros },
            { "LIGHTPACS", (int)CommonFaceplateUIModelList.Lightpacs }
        };

        public static event EventHandler runAnimationForDpiStages;
        public static event EventHandler runAnimationForDpi;
        public static event Action LanguageChange;
        public static event Action<SynapseUiTheme> ThemeChange;
        public static event Action MacroDataLoaded;

        internal static Func<object, bool> currentPluginCallBack;

        public static void RaiseMacroDataLoadedEvent()
        {
            MacroDataLoaded?.Invoke();
        }

        public static void SetCurrentPluginCallBack(CallBackType type, Func<object, bool> callBack)
        {
            currentPluginCallBack = callBack;
        }

        public static void RemoveCurrentPluginCallBack()
        {
            currentPluginCallBack = null;
        }

        public static T FindElementByName<T>(DependencyObject root, string name) where T : class
        {
            return LogicalTreeHelper.FindLogicalNode(root, name) as T;
        }

        public static Device ConvertDevice(DeviceInfo device)
        {
            return new Device { Handle = device.Handle, Name = device.Name, Product_ID = device.Product_ID, Edition_ID = device.Edition_ID };
        }

        /// <summary>Shows the panel at the given width, or hides it; the dummy follows the button list.</summary>
        public static void ShowHideButtonMapping(Panel panel, bool show, bool isButtonListVisible, bool isButtonActionVisible, UIElement dummy, int width)
        {
            panel.Width = show ? width : 0;
            panel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            if (dummy != null)
            {
                dummy.Visibility = isButtonListVisible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public static void UpdateSetting()
        {
            ApplicationSetting.GetApplicationSettingInstance().Save();
        }

        /// <summary>The host merges a device's own strings here; the stand-in has none.</summary>
        public static void AddDeviceResources(Device device)
        {
        }

        public static string GetLocalizedValue(Enum value)
        {
            return Application.Current.TryFindResource(value.ToString()) as string ?? value.ToString();
        }
    }
}

namespace Ixtelin.Synapse3.Logging
{
    /// <summary>Stand-in for the host's logger: writes through System.Diagnostics.Trace.</summary>
    public static class RzLogger
    {
        public static void WriteLine(string message) { System.Diagnostics.Trace.WriteLine(message); }
        public static void WriteLogs(string message) { System.Diagnostics.Trace.WriteLine(message); }
        public static void UIPerformanceTimeLog(string message) { System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + message); }
    }
}

namespace Gma.System.MouseKeyHook
{
    /// <summary>Stand-in for the global keyboard and mouse hook of the MouseKeyHook library.</summary>
    public interface IKeyboardMouseEvents : global::System.IDisposable { }
}
