/*
 * Attaches the elements declared in this control's markup to its fields and connects their events
 * to handler methods. The XAML loader calls it once for each element that carries a connection id.
 * IComponentConnector.Connect maps each id to one element. It casts the target to the type the
 * element has in the markup and, for most ids, stores it in a field. For interactive elements it
 * also subscribes one or more handlers. A few unnamed elements get handlers but no field.
 * IStyleConnector.Connect handles id 2, a Style, by adding an event setter, so every element that
 * uses that style shares one handler. Any id that the first switch does not list sets
 * _contentLoaded and connects nothing.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Ixtelin.AvaT1Refresh.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Called with the connection id that selects the element and with target, the live
        /// instance of that element. Because the interface is implemented explicitly, it can only
        /// be called through an IComponentConnector reference. Every branch ends in return, so each
        /// call runs exactly one case. Each subscription uses +=, so a second call with the same id
        /// attaches the handlers again, and they would then run twice per event.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Each case casts target to the exact type expected for that id. A target of any other
            // type throws InvalidCastException, so the field is never left holding a wrong type.
            switch (connectionId)
            {
                // Id 1 is cast to MainControl, the type of this control itself.
                case 1:
                    {
                        this.MainPanel = (MainControl)target;
                        // In WPF, SizeChanged is also raised by the first layout pass, not only by
                        // later resizes. MainPanel_SizeChanged therefore runs at least once after
                        // the element is first measured and arranged.
                        this.MainPanel.SizeChanged += new SizeChangedEventHandler(this.MainPanel_SizeChanged);
                        return;
                    }
                // Id 2 is not handled in this switch because it belongs to a Style, which
                // IStyleConnector.Connect wires below. If id 2 arrived here, it would fall into
                // the default branch.
                case 3:
                    {
                        this.MainGrid = (Grid)target;
                        return;
                    }
                case 4:
                    {
                        this.tbPluginSubMenu = (RzSubMenuTabControl)target;
                        // A preview event tunnels from the root down, so
                        // PluginMenu_PreviewMouseLeftButtonDown sees a press on the tab control
                        // before the tab items inside it. That is ahead of any selection change
                        // the press may cause.
                        this.tbPluginSubMenu.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.PluginMenu_PreviewMouseLeftButtonDown);
                        // SelectionChanged is a bubbling routed event, so this subscription also
                        // receives SelectionChanged raised by selector controls nested inside the
                        // tab control unless they mark it handled.
                        this.tbPluginSubMenu.SelectionChanged += new SelectionChangedEventHandler(this.PluginMenu_SelectionChanged);
                        return;
                    }
                case 5:
                    {
                        this.tabCustomize = (RzTabItem)target;
                        // The same TabItem_MouseLeftButtonUp handler is attached to the tabs at
                        // ids 5, 91, 98 and 104. Anything tab-specific it does can only come from
                        // the sender or the event arguments.
                        this.tabCustomize.MouseLeftButtonUp += new MouseButtonEventHandler(this.TabItem_MouseLeftButtonUp);
                        return;
                    }
                // Most ids that only assign a field, like this Label, exist so that code elsewhere
                // in the class can reach the element by name.
                case 6:
                    {
                        this.CUSTOMIZE = (Label)target;
                        return;
                    }
                // Element 7 has no field, so the handler subscribed here is the only link this
                // class keeps to it.
                case 7:
                    {
                        ((StackPanel)target).PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.MainStack_PreviewMouseLeftButtonDown);
                        return;
                    }
                case 8:
                    {
                        this.TabMainGrid = (Grid)target;
                        return;
                    }
                case 9:
                    {
                        this.rectDummyButtonList = (Rectangle)target;
                        return;
                    }
                case 10:
                    {
                        this.canvas = (Canvas)target;
                        // The named canvas here and the unnamed canvas at id 12 both run
                        // btnLeftMenuShow_Click on a left-button press. Pressing either area has
                        // the same effect, apart from the sender the handler receives.
                        this.canvas.MouseLeftButtonDown += new MouseButtonEventHandler(this.btnLeftMenuShow_Click);
                        return;
                    }
                case 11:
                    {
                        this.pnlButtonListing = (StackPanel)target;
                        return;
                    }
                case 12:
                    {
                        ((Canvas)target).MouseLeftButtonDown += new MouseButtonEventHandler(this.btnLeftMenuShow_Click);
                        return;
                    }
                case 13:
                    {
                        this.cmbButtonsFilter = (ComboBox)target;
                        // cmbButtonsFilter_SelectionChanged runs on every change of the filter's
                        // selection, including one made in code. It is attached here, before the
                        // two items at ids 14 and 15 are assigned to their fields.
                        this.cmbButtonsFilter.SelectionChanged += new SelectionChangedEventHandler(this.cmbButtonsFilter_SelectionChanged);
                        return;
                    }
                case 14:
                    {
                        // The two filter items are stored as ComboBoxItem objects. Code that
                        // compares them against the ComboBox selection compares item instances,
                        // not their text.
                        this.cmbItem_AllButtons = (ComboBoxItem)target;
                        return;
                    }
                case 15:
                    {
                        this.cmbItem_Customized = (ComboBoxItem)target;
                        return;
                    }
                case 16:
                    {
                        this.listScroller = (ScrollViewer)target;
                        // PreviewMouseWheel tunnels, so listScroller_PreviewMouseWheel runs before
                        // the ScrollViewer's own wheel handling scrolls its content. If the
                        // handler marks the event handled, the scroller's own wheel scrolling does
                        // not run.
                        this.listScroller.PreviewMouseWheel += new MouseWheelEventHandler(this.listScroller_PreviewMouseWheel);
                        return;
                    }
                case 17:
                    {
                        this.ButtonAssignmentList = (ListBox)target;
                        // PreviewMouseDown is raised for any mouse button, not only the left one.
                        // This handler therefore also sees right and middle presses on the list
                        // and on its items.
                        this.ButtonAssignmentList.PreviewMouseDown += new MouseButtonEventHandler(this.ButtonAssignmentList_PreviewMouseDown);
                        return;
                    }
                case 18:
                    {
                        this.pnlButtonAssignments = (StackPanel)target;
                        // KeyDown bubbles up from the focused element. A StackPanel is not
                        // focusable by default, so this handler receives keys mainly from focused
                        // controls inside pnlButtonAssignments.
                        this.pnlButtonAssignments.KeyDown += new KeyEventHandler(this.pnlButtonAssignments_KeyDown);
                        return;
                    }
                case 19:
                    {
                        this.ButtonAssignmentFunctions = (ListBox)target;
                        // This handler is named for a sub-list, and it is attached to
                        // ButtonAssignmentFunctions. The name is used as it stands.
                        this.ButtonAssignmentFunctions.SelectionChanged += new SelectionChangedEventHandler(this.ButtonAssignmentSubList_SelectionChanged);
                        return;
                    }
                case 20:
                    {
                        this.btnCloseActionPanel = (Button)target;
                        // Click on a Button is raised by a mouse release over it and also by
                        // keyboard activation. This handler therefore covers both ways of closing.
                        this.btnCloseActionPanel.Click += new RoutedEventHandler(this.btnCloseActionPanel_Click);
                        return;
                    }
                case 21:
                    {
                        this.ButtonAssignmentContent = (ContentControl)target;
                        // The tunnelling PreviewMouseDown lets
                        // ButtonAssignmentContent_PreviewMouseDown see presses on any hosted
                        // content before that content handles them.
                        this.ButtonAssignmentContent.PreviewMouseDown += new MouseButtonEventHandler(this.ButtonAssignmentContent_PreviewMouseDown);
                        return;
                    }
                case 22:
                    {
                        // Fully qualified types such as this one are custom controls from other
                        // namespaces. The cast still demands that exact type.
                        this.TurboModeControl = (Ixtelin.Synapse3.TurboMode.TurboModeControl)target;
                        return;
                    }
                case 23:
                    {
                        this.razerhypershift = (TextBlock)target;
                        return;
                    }
                case 24:
                    {
                        this.BtnCancelSaveGroup = (StackPanel)target;
                        return;
                    }
                case 25:
                    {
                        this.btnButtonAssignmentCancel = (Button)target;
                        this.btnButtonAssignmentCancel.Click += new RoutedEventHandler(this.btnButtonAssignmentCancel_Click);
                        return;
                    }
                case 26:
                    {
                        this.btnSave = (Button)target;
                        this.btnSave.Click += new RoutedEventHandler(this.btnSave_Click);
                        return;
                    }
                case 27:
                    {
                        this.configureMacros = (Button)target;
                        this.configureMacros.Click += new RoutedEventHandler(this.configureMacros_Click);
                        return;
                    }
                case 28:
                    {
                        this.configureLightpacs = (Button)target;
                        this.configureLightpacs.Click += new RoutedEventHandler(this.configureLightpacs_Click);
                        return;
                    }
                case 29:
                    {
                        this.launchCharacterMap = (Button)target;
                        this.launchCharacterMap.Click += new RoutedEventHandler(this.launchCharacterMap_Click);
                        return;
                    }
                case 30:
                    {
                        this.onthefly = (TextBlock)target;
                        return;
                    }
                case 31:
                    {
                        // These two ContentControls are only stored. Whatever they display is set
                        // outside this method.
                        this.InvalidOBMFunctionMsg = (ContentControl)target;
                        return;
                    }
                case 32:
                    {
                        this.CanSwitchProfiles = (ContentControl)target;
                        return;
                    }
                case 33:
                    {
                        this.RightPanel = (Grid)target;
                        return;
                    }
                case 34:
                    {
                        this.CustPanel1 = (WrapPanel)target;
                        return;
                    }
                case 35:
                    {
                        // The profile selector on the customize tab is stored here. The
                        // performance and power tabs keep their own instances at ids 93 and 106.
                        this.custProfile = (Ixtelin.Synapse3.ProfileControl.ProfileDetails)target;
                        return;
                    }
                case 36:
                    {
                        this.onBoardProfilesIconBorder = (Border)target;
                        return;
                    }
                case 37:
                    {
                        ((StackPanel)target).MouseLeftButtonDown += new MouseButtonEventHandler(this.memoryIcon_MouseLeftButtonDown);
                        return;
                    }
                case 38:
                    {
                        this.memoryIcon = (Path)target;
                        return;
                    }
                case 39:
                    {
                        this.animationHybridStorage = (Grid)target;
                        // animationIsVisibleChanged is shared by the three animation grids at ids
                        // 39, 55 and 73. Each visibility change of any of them runs the same
                        // handler, which receives e.OldValue and e.NewValue as the previous and
                        // new IsVisible values.
                        this.animationHybridStorage.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.animationIsVisibleChanged);
                        return;
                    }
                case 40:
                    {
                        // Each animation grid is followed by three Path and EllipseGeometry pairs
                        // in the same order: inner, outer, static. Here that is ids 40 to 45, for
                        // the other two grids ids 56 to 61 and 74 to 79. Storing the geometries
                        // gives code direct access to the ellipses inside each path.
                        this.pathInner = (Path)target;
                        return;
                    }
                case 41:
                    {
                        this.elips1 = (EllipseGeometry)target;
                        return;
                    }
                case 42:
                    {
                        this.pathOuter = (Path)target;
                        return;
                    }
                case 43:
                    {
                        this.elips2 = (EllipseGeometry)target;
                        return;
                    }
                case 44:
                    {
                        this.pathStatic = (Path)target;
                        return;
                    }
                case 45:
                    {
                        this.elips3 = (EllipseGeometry)target;
                        return;
                    }
                case 46:
                    {
                        this.popUpHybridStorage = (Border)target;
                        // MouseLeftButtonDown on a Border is raised when the press lands on a part
                        // of the border that is hit-testable or on a child that lets the event
                        // bubble.
                        this.popUpHybridStorage.MouseLeftButtonDown += new MouseButtonEventHandler(this.popUpHybridStorage_MouseLeftButtonDown);
                        return;
                    }
                case 47:
                    {
                        this.customizeTabBusyAnimation = (CheckBox)target;
                        return;
                    }
                case 48:
                    {
                        this.customizeTabErrorIcon = (Canvas)target;
                        // The error icon pairs a release handler with enter and leave handlers.
                        // Its ToolTip is stored separately at id 49, so it can be reached
                        // directly.
                        this.customizeTabErrorIcon.PreviewMouseUp += new MouseButtonEventHandler(this.customizeTabErrorIcon_PreviewMouseUp);
                        this.customizeTabErrorIcon.MouseEnter += new MouseEventHandler(this.customizeTabErrorIcon_MouseEnter);
                        this.customizeTabErrorIcon.MouseLeave += new MouseEventHandler(this.customizeTabErrorIcon_MouseLeave);
                        return;
                    }
                case 49:
                    {
                        this.customizeTabErrorIconToolTip = (ToolTip)target;
                        return;
                    }
                case 50:
                    {
                        // Each tab holds its own battery indicator instance (ids 50, 95, 102 and
                        // 108). All four are separate fields with no shared reference.
                        this.BatteryCustom = (Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator)target;
                        return;
                    }
                case 51:
                    {
                        this.CustPanel = (WrapPanel)target;
                        return;
                    }
                case 52:
                    {
                        this.PluginViewContent = (ContentControl)target;
                        return;
                    }
                case 53:
                    {
                        this.IsTopViewChk = (CheckBox)target;
                        return;
                    }
                case 54:
                    {
                        this.btnDualModeToggle = (System.Windows.Controls.Primitives.ToggleButton)target;
                        // One handler serves both transitions. Which event was raised, or the
                        // button's IsChecked value, is what tells on from off.
                        this.btnDualModeToggle.Checked += new RoutedEventHandler(this.btnDualModeToggle_CheckedChanged);
                        // A ToggleButton going to the indeterminate state raises Indeterminate
                        // instead. That event is not subscribed, so such a transition reaches no
                        // handler here.
                        this.btnDualModeToggle.Unchecked += new RoutedEventHandler(this.btnDualModeToggle_CheckedChanged);
                        return;
                    }
                case 55:
                    {
                        this.animationIxtelinHypershift = (Grid)target;
                        // Same shared visibility handler as id 39, here for the second animation
                        // grid.
                        this.animationIxtelinHypershift.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.animationIsVisibleChanged);
                        return;
                    }
                case 56:
                    {
                        this.pathInner1 = (Path)target;
                        return;
                    }
                case 57:
                    {
                        this.elips12 = (EllipseGeometry)target;
                        return;
                    }
                case 58:
                    {
                        this.pathOuter1 = (Path)target;
                        return;
                    }
                case 59:
                    {
                        this.elips22 = (EllipseGeometry)target;
                        return;
                    }
                case 60:
                    {
                        this.pathStatic1 = (Path)target;
                        return;
                    }
                case 61:
                    {
                        this.elips32 = (EllipseGeometry)target;
                        return;
                    }
                case 62:
                    {
                        this.helpbtn = (Button)target;
                        this.helpbtn.MouseEnter += new MouseEventHandler(this.helpbtn_MouseEnter);
                        this.helpbtn.MouseLeave += new MouseEventHandler(this.helpbtn_MouseLeave);
                        // With the default ClickMode.Release, a mouse click raises PreviewMouseUp
                        // before Click. The sequence is helpbtn_PreviewMouseUp and then
                        // helpbtn_Click. Keyboard activation raises only Click.
                        this.helpbtn.PreviewMouseUp += new MouseButtonEventHandler(this.helpbtn_PreviewMouseUp);
                        // helpbtn is the only button here with both a PreviewMouseUp handler and a
                        // Click handler. The similar help button at id 68 has no Click handler.
                        this.helpbtn.Click += new RoutedEventHandler(this.helpbtn_Click);
                        return;
                    }
                case 63:
                    {
                        this.helpbtn_toolTip = (ToolTip)target;
                        return;
                    }
                case 64:
                    {
                        this.popUpIxtelinHypershift = (Border)target;
                        // The pop-up border for id 64 follows the same pattern as id 46: stored
                        // and given its own left-button-press handler.
                        this.popUpIxtelinHypershift.MouseLeftButtonDown += new MouseButtonEventHandler(this.popUpIxtelinHypershift_MouseLeftButtonDown);
                        return;
                    }
                case 65:
                    {
                        this.MouseUseControl = (Ixtelin.Synapse3.MouseUseControl.MouseUseControl)target;
                        return;
                    }
                case 66:
                    {
                        this.onBoardMemPanel = (Grid)target;
                        // The handler is attached to the tunnelling PreviewMouseLeftButtonDown,
                        // not the bubbling event its name suggests. It therefore runs before any
                        // control inside onBoardMemPanel sees the press.
                        this.onBoardMemPanel.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.onBoardMemPanel_MouseLeftButtonDown);
                        return;
                    }
                case 67:
                    {
                        this.sideBar = (StackPanel)target;
                        return;
                    }
                case 68:
                    {
                        this.on_board_mem_HelpBtn = (Button)target;
                        // This help button has no Click subscription. Activating it with the
                        // keyboard reaches none of the three handlers attached here.
                        this.on_board_mem_HelpBtn.PreviewMouseUp += new MouseButtonEventHandler(this.on_board_mem_HelpBtn_PreviewMouseUp);
                        this.on_board_mem_HelpBtn.MouseEnter += new MouseEventHandler(this.on_board_mem_HelpBtn_MouseEnter);
                        this.on_board_mem_HelpBtn.MouseLeave += new MouseEventHandler(this.on_board_mem_HelpBtn_MouseLeave);
                        return;
                    }
                case 69:
                    {
                        this.on_board_mem_HelpBtnTooltip = (ToolTip)target;
                        return;
                    }
                case 70:
                    {
                        ((Button)target).PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.btnCloseOBMPanel_PreviewMouseLeftButtonDown);
                        return;
                    }
                case 71:
                    {
                        this.onBoardProfilesList = (ListBox)target;
                        return;
                    }
                case 72:
                    {
                        this.allProfileTxtBlock = (TextBlock)target;
                        return;
                    }
                case 73:
                    {
                        this.animationOnBoard = (Grid)target;
                        // Third use of the shared visibility handler, for the animation grid whose
                        // parts follow at ids 74 to 79.
                        this.animationOnBoard.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.animationIsVisibleChanged);
                        return;
                    }
                case 74:
                    {
                        this.pathInner2 = (Path)target;
                        return;
                    }
                case 75:
                    {
                        this.elips4 = (EllipseGeometry)target;
                        return;
                    }
                case 76:
                    {
                        this.pathOuter2 = (Path)target;
                        return;
                    }
                case 77:
                    {
                        this.elips5 = (EllipseGeometry)target;
                        return;
                    }
                case 78:
                    {
                        this.pathStatic2 = (Path)target;
                        return;
                    }
                case 79:
                    {
                        this.elips6 = (EllipseGeometry)target;
                        return;
                    }
                case 80:
                    {
                        this.popUpFirstLoad = (Border)target;
                        // popUpFirstLoad_MouseLeftButtonDown runs when the left button is pressed
                        // on this border.
                        this.popUpFirstLoad.MouseLeftButtonDown += new MouseButtonEventHandler(this.popUpFirstLoad_MouseLeftButtonDown);
                        return;
                    }
                case 81:
                    {
                        this.profilesListScroller = (ScrollViewer)target;
                        return;
                    }
                case 82:
                    {
                        this.profilesList = (ListBox)target;
                        return;
                    }
                case 83:
                    {
                        this.macPanel = (StackPanel)target;
                        return;
                    }
                case 84:
                    {
                        this.macrosGridHeader = (StackPanel)target;
                        // Pressing the header panel runs macrosGridHeader_MouseLeftButtonDown. The
                        // two expander buttons that follow have their own Click subscription.
                        this.macrosGridHeader.MouseLeftButtonDown += new MouseButtonEventHandler(this.macrosGridHeader_MouseLeftButtonDown);
                        return;
                    }
                case 85:
                    {
                        this.expanderIconBottom = (Button)target;
                        this.expanderIconBottom.Click += new RoutedEventHandler(this.expanderIconBottom_Click);
                        return;
                    }
                case 86:
                    {
                        this.expanderIconTop = (Button)target;
                        // The top and bottom expander buttons both run expanderIconBottom_Click.
                        // Clicking either one has the same effect, apart from the sender.
                        this.expanderIconTop.Click += new RoutedEventHandler(this.expanderIconBottom_Click);
                        return;
                    }
                case 87:
                    {
                        this.macrosListPanel = (StackPanel)target;
                        return;
                    }
                case 88:
                    {
                        this.macrosListScroller = (ScrollViewer)target;
                        return;
                    }
                case 89:
                    {
                        this.macrosList = (ListBox)target;
                        return;
                    }
                case 90:
                    {
                        this.availableMem = (Border)target;
                        return;
                    }
                case 91:
                    {
                        this.tabPerformance = (RzTabItem)target;
                        // Same shared tab handler as id 5.
                        this.tabPerformance.MouseLeftButtonUp += new MouseButtonEventHandler(this.TabItem_MouseLeftButtonUp);
                        return;
                    }
                case 92:
                    {
                        this.PERFORMANCE = (Label)target;
                        return;
                    }
                case 93:
                    {
                        this.profileDropdownPerformance = (Ixtelin.Synapse3.ProfileControl.ProfileDetails)target;
                        return;
                    }
                case 94:
                    {
                        this.performanceTabBusyAnimation = (CheckBox)target;
                        return;
                    }
                case 95:
                    {
                        this.BatteryPerformance = (Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator)target;
                        return;
                    }
                case 96:
                    {
                        // The sensitivity and polling controls on the performance tab are stored
                        // without handlers. Their changes are not routed through this class's
                        // wiring here.
                        this.NewSensitivityControl = (Ixtelin.Synapse3.NewMouseSensitivityControl.NewMouseSensitivityControl)target;
                        return;
                    }
                case 97:
                    {
                        this.PollingControl = (Ixtelin.Synapse3.SensitivityPollingControl.PollingPanel)target;
                        return;
                    }
                case 98:
                    {
                        this.tabCalibration = (RzTabItem)target;
                        // Third tab using the shared TabItem_MouseLeftButtonUp handler.
                        this.tabCalibration.MouseLeftButtonUp += new MouseButtonEventHandler(this.TabItem_MouseLeftButtonUp);
                        return;
                    }
                case 99:
                    {
                        this.CALIBRATION = (Label)target;
                        return;
                    }
                case 100:
                    {
                        this.calibrationScrollViewer = (ScrollViewer)target;
                        return;
                    }
                case 101:
                    {
                        ((StackPanel)target).PreviewMouseWheel += new MouseWheelEventHandler(this.CalibrationPanel_PreviewMouseWheel);
                        return;
                    }
                case 102:
                    {
                        this.BatteryCalibration = (Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator)target;
                        return;
                    }
                case 103:
                    {
                        this.CalibrationControl = (ContentControl)target;
                        return;
                    }
                case 104:
                    {
                        this.tabPower = (RzTabItem)target;
                        // Fourth and last tab using the shared TabItem_MouseLeftButtonUp handler.
                        this.tabPower.MouseLeftButtonUp += new MouseButtonEventHandler(this.TabItem_MouseLeftButtonUp);
                        return;
                    }
                case 105:
                    {
                        this.POWER = (Label)target;
                        return;
                    }
                case 106:
                    {
                        this.profileDropdownPower = (Ixtelin.Synapse3.ProfileControl.ProfileDetails)target;
                        return;
                    }
                case 107:
                    {
                        this.powerTabBusyAnimation = (CheckBox)target;
                        return;
                    }
                case 108:
                    {
                        this.BatteryPower = (Ixtelin.Synapse3.BatteryIndicator.NewBatteryIndicator)target;
                        return;
                    }
                case 109:
                    {
                        this.BlinkScrollWheelLightControl = (Ixtelin.Synapse3.BlinkScrollLightControl.BlinkScrollWheelLightControl)target;
                        return;
                    }
                case 110:
                    {
                        this.LowPowerModeEffects = (Ixtelin.Synapse3.LowPowerModeEffects.LowPowerModeEffects)target;
                        return;
                    }
                case 111:
                    {
                        // Both Popup fields are stored without handlers. Opening and closing them
                        // is done through these fields elsewhere in the class.
                        this.popProfileNotSaved = (System.Windows.Controls.Primitives.Popup)target;
                        return;
                    }
                case 112:
                    {
                        this.popButtonAssignmentDirtyChanges = (System.Windows.Controls.Primitives.Popup)target;
                        return;
                    }
                case 113:
                    {
                        this.btnPopupReturn = (Button)target;
                        // The three popup buttons at ids 113, 114 and 115 each have their own
                        // Click handler, so the choice is known from which handler runs.
                        this.btnPopupReturn.Click += new RoutedEventHandler(this.btnPopupReturn_Click);
                        return;
                    }
                case 114:
                    {
                        this.btnPopupDontSave = (Button)target;
                        this.btnPopupDontSave.Click += new RoutedEventHandler(this.btnPopupDontSave_Click);
                        return;
                    }
                case 115:
                    {
                        this.btnPopupSave = (Button)target;
                        this.btnPopupSave.Click += new RoutedEventHandler(this.btnPopupSave_Click);
                        return;
                    }
                default:
                    {
                        // Runs for any id not listed above, such as 2, 0, negative values or
                        // anything above 115. It casts nothing and ignores target, and only sets
                        // _contentLoaded to true.
                        this._contentLoaded = true;
                        return;
                    }
            }
        }
        /// <summary>
        /// Called for elements that sit inside a Style and so cannot be stored in fields. Only id 2
        /// is handled. Any other id leaves the style untouched, with no default branch like the one
        /// in the other Connect method.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 2)
            {
                // An EventSetter is needed because target is the Style, not an element. Once the
                // style is applied, every element using it gets listBox_PreviewMouseDown through
                // the setter.
                EventSetter eventSetter = new EventSetter();
                // The routed event is PreviewMouseLeftButtonDownEvent, so despite the handler's
                // name only left-button presses reach it through this style.
                eventSetter.Event = UIElement.PreviewMouseLeftButtonDownEvent;
                eventSetter.Handler = new MouseButtonEventHandler(this.listBox_PreviewMouseDown);
                ((Style)target).Setters.Add(eventSetter);
            }
        }
    }
}
