using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Contract.Common;
using Ixtelin.Synapse3.Model;
using Newtonsoft.Json;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    /// <summary>A profile of the mouse as the screen shows it, with its own copy of the mouse's buttons.</summary>
    public class AvaT1RefreshProfile : INotifyPropertyChanged
    {
        /// <summary>The mouse's button groups, as the assembly embeds them.</summary>
        public static readonly string ButtonGroupsJson = new StreamReader(typeof(AvaT1RefreshProfile).Assembly.GetManifestResourceStream("ButtonGroups.json")).ReadToEnd();

        string profileNameLocal;
        List<ButtonGroup> getSetButtonGroup;

        public event PropertyChangedEventHandler PropertyChanged;

        public static List<ButtonGroup> ReadButtonGroups(string json)
        {
            return JsonConvert.DeserializeObject<List<ButtonGroup>>(json);
        }

        public Profile DeviceProfile { get; set; }

        public string ProfileNameLocal
        {
            get { return profileNameLocal; }
            set { profileNameLocal = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProfileNameLocal))); }
        }

        /// <summary>True while the Hypershift layer is the one shown and edited.</summary>
        public bool IsDualMode { get; set; }

        public List<ButtonGroup> GetSetButtonGroup
        {
            get { return getSetButtonGroup ?? (getSetButtonGroup = ReadButtonGroups(ButtonGroupsJson)); }
            set { getSetButtonGroup = value; }
        }

        /// <summary>The profile whose scroll-wheel light the power tab shows.</summary>
        public Profile GetSetBlinkScrollWheelLight { get { return DeviceProfile; } }

        /// <summary>The profile's name, or for an empty on-board slot the localized "drag a profile here".</summary>
        public void UpdateTranslations()
        {
            ProfileNameLocal = DeviceProfile != null ? DeviceProfile.Name : Application.Current.TryFindResource("OBM_DragHere") as string;
        }
    }

    /// <summary>One on-board memory slot of the mouse and the profile stored in it.</summary>
    public class AvaT1RefreshOnBoardMemory
    {
        public int Slot { get; set; }
        public AvaT1RefreshProfile Profile { get; set; }
    }
}
