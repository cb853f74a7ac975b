using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Advanced.Model;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.AvaT1Refresh
{
    /// <summary>
    /// The mouse seen from the top: the selected profile's buttons with their current function.
    /// A click opens that button for assignment, unless the user cancels at the unsaved-changes prompt.
    /// </summary>
    public class AvaT1RefreshTopViewControl : UserControl, ICustomizeView
    {
        /// <summary>Returns true when the user cancelled, so the click changes nothing.</summary>
        public delegate bool CheckDirtyChangesEvent();

        public event CheckDirtyChangesEvent CheckDirtyChanges;

        readonly WrapPanel buttons = new WrapPanel { MaxWidth = 420 };

        public AvaT1RefreshTopViewControl()
        {
            Content = buttons;
        }

        /// <summary>Rebuilds the buttons from the data context.</summary>
        public void AssignmentBinding()
        {
            buttons.Children.Clear();
            AvaT1RefreshModel model = (DataContext as AvaT1RefreshVM)?.GetAvaT1Refresh;
            if (model?.SelectedProfile == null)
            {
                return;
            }
            foreach (ButtonModel button in model.SelectedProfile.GetSetButtonGroup.SelectMany(g => g.ButtonList).Where(model.ShowsButton))
            {
                Button view = new Button { Content = button.ButtonName + Environment.NewLine + button.FunctionName, Tag = button, Margin = new Thickness(4), FontWeight = button.IsFocused ? FontWeights.Bold : FontWeights.Normal };
                view.Click += Button_Click;
                buttons.Children.Add(view);
            }
        }

        void Button_Click(object sender, RoutedEventArgs e)
        {
            if (CheckDirtyChanges != null && CheckDirtyChanges())
            {
                return;
            }
            AvaT1RefreshModel model = ((AvaT1RefreshVM)DataContext).GetAvaT1Refresh;
            model.IsButtonActionVisible = true;
            model.ButtonActionName = ((ButtonModel)((Button)sender).Tag).ButtonKey;
        }
    }
}
