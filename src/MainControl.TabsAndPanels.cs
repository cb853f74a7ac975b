using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.DynamicTabMenu;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;

namespace Ixtelin.AvaT1Refresh.UI
{
    /// <summary>
    /// The screen's tabs, side panels, first-use hints and help tooltips.
    /// </summary>
    public partial class MainControl
    {
        /// <summary>
        /// The starting state: customize tab, all buttons, Hypershift layer off, and the hybrid
        /// storage hint while it has not been dismissed.
        /// </summary>
        private void LoadValue()
        {
            tbPluginSubMenu.SelectedItem = tabCustomize;
            cmbButtonsFilter.SelectedItem = cmbItem_AllButtons;
            btnDualModeToggle.IsChecked = false;
            if (ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad)
            {
                popUpHybridStorage.Visibility = Visibility.Visible;
                animationHybridStorage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A press on another tab's header first asks about unsaved changes; a cancel keeps the
        /// tab. Tab contents are not inside their header's visual tree, so presses there do not count.
        /// </summary>
        private void PluginMenu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is RzTabItem) && element != tbPluginSubMenu)
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            RzTabItem tab = element as RzTabItem;
            if (tab != null && !tab.IsSelected && CheckForDirtyChange())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Acts on the tab control's own selection only (the lists inside the tabs raise this
        /// event too), and not during the unload's reset: leaving the customize tab closes its
        /// button list and assignment panel.
        /// </summary>
        private void PluginMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != tbPluginSubMenu || selectedTabIndexInitialized)
            {
                return;
            }
            if (!tabCustomize.IsSelected && objAvaT1RefreshVM != null)
            {
                CloseButtonList();
                CloseActionPanel();
            }
            RzLogger.UIPerformanceTimeLog((isFromTabItemClick ? "tab clicked: " : "tab selected: ") + tbPluginSubMenu.SelectedIndex);
            isFromTabItemClick = false;
        }

        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isFromTabItemClick = ((RzTabItem)sender).IsSelected;
        }

        /// <summary>The memory icon opens the on-board memory panel, with its hint on first use.</summary>
        private void memoryIcon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            onBoardMemPanel.Width = 227;
            onBoardMemPanel.Visibility = Visibility.Visible;
            if (ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad)
            {
                popUpFirstLoad.Visibility = Visibility.Visible;
                animationOnBoard.Visibility = Visibility.Visible;
            }
        }

        private void btnCloseOBMPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CloseOBMPanel();
        }

        /// <summary>Expands the macros list, filled from the macro client, or collapses it.</summary>
        private void SetComponentsVisibility()
        {
            bool expand = expanderIconBottom.Visibility != Visibility.Visible;
            if (expand)
            {
                macrosList.ItemsSource = objMacroClient.GetAllNameAndIdOnly();
            }
            expanderIconBottom.Visibility = expand ? Visibility.Visible : Visibility.Collapsed;
            expanderIconTop.Visibility = expand ? Visibility.Collapsed : Visibility.Visible;
            macrosListPanel.Height = expand ? double.NaN : 0;
            macrosListPanel.Visibility = expand ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OpenHelpToolTip()
        {
            helpbtn_toolTip.IsOpen = true;
            helpbtn_toolTip.PlacementTarget = helpbtn;
            helpbtn_toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
        }

        private void helpbtn_MouseEnter(object sender, MouseEventArgs e)
        {
            OpenHelpToolTip();
        }

        private void helpbtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            OpenHelpToolTip();
        }

        private void helpbtn_Click(object sender, RoutedEventArgs e)
        {
            OpenHelpToolTip();
        }

        private void helpbtn_MouseLeave(object sender, MouseEventArgs e)
        {
            helpbtn_toolTip.IsOpen = false;
        }

        private void ButtonAssignmentContent_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            CloseButtonList();
        }

        private void CalibrationPanel_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollByWheel(calibrationScrollViewer, e);
        }

        /// <summary>
        /// Navigation to the light packs view
        /// </summary>
        private void configureLightpacs_Click(object sender, RoutedEventArgs e)
        {
            var menu = (TabMenu)(Window.GetWindow(this).FindName("MainTabMenu"));
            ((TabMenuVM)menu.DataContext).CurentPlugin = new PluginModel()
            {
                Name = Application.Current.TryFindResource(Constants.IXTELIN_LIGHTPACS_MODULE).ToString().ToUpper(),
                PluginCode = Constants.IXTELIN_LIGHTPACS_MODULE,
                Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)CommonFaceplateUIModelList.Lightpacs)
                                                            .Select(p => p.Key)
                                                            .FirstOrDefault()
            };
        }

        private void RemoveHooks()
        {
            globalHook?.Dispose();
            globalHook = null;
        }
    }
}
