// The markup's own part of MainControl: the build drops the markup compiler's generated file,
// because MainControl.Connector.cs already holds its connector, so the fields it fills and the
// loading of the markup are declared here.
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Ixtelin.Synapse3.CommonResources.Common;

namespace Ixtelin.AvaT1Refresh.UI
{
    public partial class MainControl
    {
        /// <summary>
        /// Typed as MainControl itself. Like every field here, it stays null until
        /// InitializeComponent has loaded the markup and the connector has filled it.
        /// </summary>
        internal global::Ixtelin.AvaT1Refresh.UI.MainControl MainPanel;
        internal Grid MainGrid;
        internal RzSubMenuTabControl tbPluginSubMenu;
        internal RzTabItem tabCustomize;
        internal Label CUSTOMIZE;
        internal Grid TabMainGrid;
        /// <summary>
        /// Passed, with the same 227, to every ShowHideButtonMapping call in the customize part,
        /// whether the button listing or the assignment panel opens or closes.
        /// </summary>
        internal Rectangle rectDummyButtonList;
        internal Canvas canvas;
        /// <summary>
        /// The button listing panel, toggled by the left-menu handler and hidden by
        /// CloseButtonList.
        /// </summary>
        internal StackPanel pnlButtonListing;
        /// <summary>
        /// ShowButtonList compares its SelectedItem by reference with cmbItem_Customized. That item
        /// keeps only buttons whose function is not the default, and any other selection lists them
        /// all.
        /// </summary>
        internal ComboBox cmbButtonsFilter;
        internal ComboBoxItem cmbItem_AllButtons;
        internal ComboBoxItem cmbItem_Customized;
        /// <summary>
        /// Takes the wheel for the button list: it moves by a third of each wheel delta, and the
        /// event is marked handled.
        /// </summary>
        internal ScrollViewer listScroller;
        /// <summary>
        /// ShowButtonList replaces its ItemsSource with a fresh list whenever the keys, the profile
        /// or the filter change.
        /// </summary>
        internal ListBox ButtonAssignmentList;
        /// <summary>
        /// Shown by OpenButton and hidden by CloseActionPanel.
        /// </summary>
        internal StackPanel pnlButtonAssignments;
        /// <summary>
        /// Holds the localized names of functionKeys as plain strings. Its SelectedItem is compared
        /// with the button's FunctionName and written as the mapping's Function on save.
        /// </summary>
        internal ListBox ButtonAssignmentFunctions;
        internal Button btnCloseActionPanel;
        /// <summary>
        /// Set only through GetSetObjIBaseModel, which checks it for null because the setter may
        /// run before the markup is loaded.
        /// </summary>
        internal ContentControl ButtonAssignmentContent;
        internal global::Ixtelin.Synapse3.TurboMode.TurboModeControl TurboModeControl;
        internal TextBlock razerhypershift;
        /// <summary>
        /// Enabled only while the edited model differs from the stored snapshot; the enable and
        /// disable helpers skip it while it is still null.
        /// </summary>
        internal StackPanel BtnCancelSaveGroup;
        internal Button btnButtonAssignmentCancel;
        internal Button btnSave;
        internal Button configureMacros;
        internal Button configureLightpacs;
        internal Button launchCharacterMap;
        internal TextBlock onthefly;
        internal ContentControl InvalidOBMFunctionMsg;
        internal ContentControl CanSwitchProfiles;
        internal Grid RightPanel;
        internal WrapPanel CustPanel1;
        /// <summary>
        /// When the device switches profile, SetProfile receives the active profile's name while
        /// IsCallFromUI is off.
        /// </summary>
        internal global::Ixtelin.Synapse3.ProfileControl.ProfileDetails custProfile;
        internal Border onBoardProfilesIconBorder;
        internal Path memoryIcon;
        internal Grid animationHybridStorage;
        internal Path pathInner;
        internal EllipseGeometry elips1;
        internal Path pathOuter;
        internal EllipseGeometry elips2;
        internal Path pathStatic;
        internal EllipseGeometry elips3;
        internal Border popUpHybridStorage;
        /// <summary>
        /// Made visible by SaveButtonAssignment before the mapping is written.
        /// </summary>
        internal CheckBox customizeTabBusyAnimation;
        internal Canvas customizeTabErrorIcon;
        internal ToolTip customizeTabErrorIconToolTip;
        internal global::Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryCustom;
        internal WrapPanel CustPanel;
        internal ContentControl PluginViewContent;
        internal CheckBox IsTopViewChk;
        /// <summary>
        /// Its checked state is the selected profile's IsDualMode, the layer whose pairs the
        /// buttons show.
        /// </summary>
        internal global::System.Windows.Controls.Primitives.ToggleButton btnDualModeToggle;
        internal Grid animationIxtelinHypershift;
        internal Path pathInner1;
        internal EllipseGeometry elips12;
        internal Path pathOuter1;
        internal EllipseGeometry elips22;
        internal Path pathStatic1;
        internal EllipseGeometry elips32;
        internal Button helpbtn;
        internal ToolTip helpbtn_toolTip;
        internal Border popUpIxtelinHypershift;
        internal global::Ixtelin.Synapse3.MouseUseControl.MouseUseControl MouseUseControl;
        internal Grid onBoardMemPanel;
        internal StackPanel sideBar;
        internal Button on_board_mem_HelpBtn;
        internal ToolTip on_board_mem_HelpBtnTooltip;
        internal ListBox onBoardProfilesList;
        internal TextBlock allProfileTxtBlock;
        internal Grid animationOnBoard;
        internal Path pathInner2;
        internal EllipseGeometry elips4;
        internal Path pathOuter2;
        internal EllipseGeometry elips5;
        internal Path pathStatic2;
        internal EllipseGeometry elips6;
        internal Border popUpFirstLoad;
        internal ScrollViewer profilesListScroller;
        internal ListBox profilesList;
        internal StackPanel macPanel;
        internal StackPanel macrosGridHeader;
        internal Button expanderIconBottom;
        internal Button expanderIconTop;
        internal StackPanel macrosListPanel;
        internal ScrollViewer macrosListScroller;
        internal ListBox macrosList;
        internal Border availableMem;
        internal RzTabItem tabPerformance;
        internal Label PERFORMANCE;
        internal global::Ixtelin.Synapse3.ProfileControl.ProfileDetails profileDropdownPerformance;
        internal CheckBox performanceTabBusyAnimation;
        internal global::Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryPerformance;
        internal global::Ixtelin.Synapse3.NewMouseSensitivityControl.NewMouseSensitivityControl NewSensitivityControl;
        internal global::Ixtelin.Synapse3.SensitivityPollingControl.PollingPanel PollingControl;
        internal RzTabItem tabCalibration;
        internal Label CALIBRATION;
        internal ScrollViewer calibrationScrollViewer;
        internal global::Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryCalibration;
        internal ContentControl CalibrationControl;
        internal RzTabItem tabPower;
        internal Label POWER;
        internal global::Ixtelin.Synapse3.ProfileControl.ProfileDetails profileDropdownPower;
        internal CheckBox powerTabBusyAnimation;
        internal global::Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator BatteryPower;
        internal global::Ixtelin.Synapse3.BlinkScrollLightControl.BlinkScrollWheelLightControl BlinkScrollWheelLightControl;
        internal global::Ixtelin.Synapse3.LowPowerModeEffects.LowPowerModeEffects LowPowerModeEffects;
        internal global::System.Windows.Controls.Primitives.Popup popProfileNotSaved;
        /// <summary>
        /// Opened by ShowSaveRemappedWindow for the length of its nested dispatcher frame; the
        /// three buttons below end that frame with their choice.
        /// </summary>
        internal global::System.Windows.Controls.Primitives.Popup popButtonAssignmentDirtyChanges;
        internal Button btnPopupReturn;
        internal Button btnPopupDontSave;
        internal Button btnPopupSave;

        /// <summary>
        /// Set before the markup loads, so a repeated or re-entrant call returns at once.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// Loads the markup once; WPF then calls the connector in MainControl.Connector.cs for each element.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocater = new Uri("/Ixtelin.AvaT1Refresh.UI;component/maincontrol.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}
