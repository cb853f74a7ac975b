/*
 * Wraps an AvaT1RefreshModel that the constructor creates and passes on the model's changes to
 * SelectedProfile and GetProfileList, so bindings on this view model refresh when the model
 * changes. It keeps a reference to the owning MainControl, which LoadNewMouseSensitivityStage uses
 * to reach the sensitivity control. LoadNewMouseSensitivityStage therefore has to run before
 * Unload, which clears that reference.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Shapes;
using Ixtelin.AvaT1Refresh.UI;
using Ixtelin.Synapse3.Advanced.Model;
using Ixtelin.Synapse3.BatteryIndicatorViewModel;
using Ixtelin.Synapse3.CalibrationControlVM.Orca5;
using Ixtelin.Synapse3.Common;
using Unity;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    /// <summary>The screen's view model: the mouse's model and the views' view models.</summary>
    public class AvaT1RefreshVM : INotifyPropertyChanged
    {
        MainControl owner;
        bool updateBindings;
        Orca5CalibrationViewModel orca5CalibrationVM;
        NewBatteryIndicatorViewModel batteryViewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        public AvaT1RefreshVM(MainControl owner, Path memoryIcon, IUnityContainer container)
        {
            this.owner = owner;
            GetAvaT1Refresh = new AvaT1RefreshModel();
            // The model keeps a reference to this view model through this handler until Unload
            // removes it.
            GetAvaT1Refresh.PropertyChanged += GetAvaT1Refresh_PropertyChanged;
        }

        void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        void GetAvaT1Refresh_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The view model's properties have the same names as the model's, so the model's name
            // is raised again unchanged. Other model changes, such as IsRightHanded, are not
            // passed on.
            if (e.PropertyName == nameof(SelectedProfile) || e.PropertyName == nameof(GetProfileList))
            {
                OnPropertyChanged(e.PropertyName);
            }
        }

        public AvaT1RefreshModel GetAvaT1Refresh { get; private set; }

        /// <summary>
        /// Read-only here: it changes through the model, and its notification arrives by way of
        /// GetAvaT1Refresh_PropertyChanged.
        /// </summary>
        public AvaT1RefreshProfile SelectedProfile { get { return GetAvaT1Refresh.SelectedProfile; } }

        public ObservableCollection<AvaT1RefreshProfile> GetProfileList
        {
            get { return GetAvaT1Refresh.GetProfileList; }
            // The model raises GetProfileList, and the handler passes that on as this view model's
            // change.
            set { GetAvaT1Refresh.GetProfileList = value; }
        }

        /// <summary>Set to ask the screen to rebind the keys and assignments once.</summary>
        public bool UpdateBindings
        {
            get { return updateBindings; }
            // Notifies on every set, even when the value does not change, so setting true twice
            // asks for two rebinds.
            set { updateBindings = value; OnPropertyChanged(nameof(UpdateBindings)); }
        }

        public Orca5CalibrationViewModel Orca5CalibrationVM
        {
            get { return orca5CalibrationVM; }
            set { orca5CalibrationVM = value; OnPropertyChanged(nameof(Orca5CalibrationVM)); }
        }

        public NewBatteryIndicatorViewModel BatteryViewModel
        {
            get { return batteryViewModel; }
            set { batteryViewModel = value; OnPropertyChanged(nameof(BatteryViewModel)); }
        }

        /// <summary>Loads the device's sensitivity stages into the performance tab; runs on a worker.</summary>
        public void LoadNewMouseSensitivityStage()
        {
            owner.NewSensitivityControl.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        /// <summary>Every empty on-board slot shows the localized "drag a profile here".</summary>
        public void AddDragHereText()
        {
            // An empty slot is one whose profile has no DeviceProfile; UpdateTranslations then
            // fills in the localized placeholder text.
            foreach (AvaT1RefreshOnBoardMemory slot in GetAvaT1Refresh.AvaT1RefreshOnBoardMemoryList.Where(s => s.Profile.DeviceProfile == null))
            {
                slot.Profile.UpdateTranslations();
            }
        }

        public void Unload()
        {
            GetAvaT1Refresh.PropertyChanged -= GetAvaT1Refresh_PropertyChanged;
            owner = null;
            orca5CalibrationVM = null;
            batteryViewModel = null;
        }
    }
}
