using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.Advanced.Model
{
    /// <summary>
    /// The mouse's state on the screen: its profiles, the selected one, its on-board slots, its
    /// handedness, and which button and panels are open.
    /// </summary>
    public class AvaT1RefreshModel : INotifyPropertyChanged
    {
        /// <summary>The mouse's on-board memory holds this many profiles.</summary>
        public const int OnBoardSlotCount = 5;

        AvaT1RefreshProfile selectedProfile;
        ObservableCollection<AvaT1RefreshProfile> getProfileList = new ObservableCollection<AvaT1RefreshProfile>();
        ObservableCollection<AvaT1RefreshOnBoardMemory> onBoardMemoryList = new ObservableCollection<AvaT1RefreshOnBoardMemory>();
        bool isRightHanded = true, isButtonListVisible, isButtonActionVisible, isCallFromUI = true;
        string buttonActionName;

        public event PropertyChangedEventHandler PropertyChanged;

        void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public AvaT1RefreshProfile SelectedProfile { get { return selectedProfile; } set { Set(ref selectedProfile, value); } }
        public ObservableCollection<AvaT1RefreshProfile> GetProfileList { get { return getProfileList; } set { Set(ref getProfileList, value); } }
        public ObservableCollection<AvaT1RefreshOnBoardMemory> AvaT1RefreshOnBoardMemoryList { get { return onBoardMemoryList; } set { Set(ref onBoardMemoryList, value); } }
        public bool IsRightHanded { get { return isRightHanded; } set { Set(ref isRightHanded, value); } }
        public bool IsButtonListVisible { get { return isButtonListVisible; } set { Set(ref isButtonListVisible, value); } }
        public bool IsButtonActionVisible { get { return isButtonActionVisible; } set { Set(ref isButtonActionVisible, value); } }

        /// <summary>False while the device, not the user, changes the selected profile.</summary>
        public bool IsCallFromUI { get { return isCallFromUI; } set { Set(ref isCallFromUI, value); } }

        /// <summary>The key of the button opened for assignment; setting it always notifies, so the same button can open again.</summary>
        public string ButtonActionName { get { return buttonActionName; } set { Set(ref buttonActionName, value); } }

        /// <summary>
        /// The side buttons 4 and 5 of the hand that the mouse is set for are shown; the other
        /// hand's pair is not in use.
        /// </summary>
        public bool ShowsButton(ButtonModel button)
        {
            if (button.ButtonKey == Constants.LEFT_HAND_MOUSE_BUTTON_4_CODE || button.ButtonKey == Constants.LEFT_HAND_MOUSE_BUTTON_5_CODE)
            {
                return !IsRightHanded;
            }
            if (button.ButtonKey == Constants.MOUSE_BUTTON_4_CODE || button.ButtonKey == Constants.MOUSE_BUTTON_5_CODE)
            {
                return IsRightHanded;
            }
            return true;
        }
    }
}
