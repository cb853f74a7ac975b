// Stand-in for the host service and its clients: one small in-memory store per process behind
// every client, so that what the screen writes is what it reads back, and DeviceEventsClient
// raises the device's answer after each write. A device always has its default profile.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Contract.Common;
using Contract.DefaultMappingsLib;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Contract.MappingsLib;
using Contract.SwapMouseButtonsLib;

namespace Ixtelin.Synapse3.Common
{
    internal static class HostStore
    {
        internal static readonly object Gate = new object();
        static readonly Dictionary<int, List<Profile>> profiles = new Dictionary<int, List<Profile>>();
        static readonly Dictionary<int, Profile> activeProfiles = new Dictionary<int, Profile>();
        internal static readonly Dictionary<int, Mappings> Mappings = new Dictionary<int, Mappings>();
        internal static readonly Dictionary<int, SwapMouseButtons> Handedness = new Dictionary<int, SwapMouseButtons>();
        internal static readonly Dictionary<int, List<Profile>> OnBoard = new Dictionary<int, List<Profile>>();
        internal static readonly List<Macro> Macros = new List<Macro>();
        internal static readonly List<LightingEffects> LightPacs = new List<LightingEffects>();
        internal static LightingEffects ActiveLightPac;

        internal static List<Profile> Profiles(int handle)
        {
            if (!profiles.ContainsKey(handle))
            {
                Profile defaultProfile = new Profile { ProfileId = Guid.NewGuid(), Name = "Default" };
                profiles[handle] = new List<Profile> { defaultProfile };
                activeProfiles[handle] = defaultProfile;
            }
            return profiles[handle];
        }

        internal static Profile Active(int handle, Profile set = null)
        {
            Profiles(handle);
            if (set != null)
            {
                activeProfiles[handle] = set;
            }
            return activeProfiles[handle];
        }

        internal static Mappings MappingsOf(int handle)
        {
            if (!Mappings.ContainsKey(handle))
            {
                Mappings[handle] = new Mappings();
            }
            return Mappings[handle];
        }

        /// <summary>The device that answers for a handle, as the service names it.</summary>
        internal static Device DeviceOf(int handle)
        {
            ApplicationSetting setting = ApplicationSetting.GetApplicationSettingInstance();
            DeviceInfo info = setting.PlugedDevices.FirstOrDefault(d => d.Handle == handle) ?? setting.CurrentDevice;
            return UtilityFunctions.ConvertDevice(info);
        }

        /// <summary>The device answers a write after it is stored, on another thread.</summary>
        internal static void Answer(Action answer)
        {
            Task.Run(answer);
        }
    }

    public class DeviceEventsClient
    {
        static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public delegate void OnProfileSwitch(Device device, Guid profileId);
        public delegate void OnEventResetOnboardMem(Device device, bool success);
        public delegate void OnEventLoadingOnboardMemCompletedEvent(Device device);
        public delegate void OnEventSetProfile(Device device, Guid guid, bool success);
        public delegate void OnEventRenameProfile(Device device, Guid guid, bool success);
        public delegate void OnEventDeleteProfile(Device device, int index, Guid guid, bool success);
        public delegate void OnEventAddProfile(Device device, int index, Guid guid, bool success);
        public delegate void OnEventSetDpiStages(Device device, int index, Guid guid, bool success);
        public delegate void OnEventSetDpi(Device device, int index, Guid guid, bool success);
        public delegate void OnEventSetMappings(Device device, int index, Guid guid, Mappings mappings, bool success);

        public event OnProfileSwitch OnProfileChanged;
        public event OnEventResetOnboardMem OnEventResetOnboardMemChanged;
        public event OnEventLoadingOnboardMemCompletedEvent OnEventLoadingOnboardMemCompleted;
        public event OnEventSetProfile OnEventSetProfileChanged;
        public event OnEventRenameProfile OnEventRenameProfileChanged;
        public event OnEventDeleteProfile OnEventDeleteProfileChanged;
        public event OnEventAddProfile OnEventAddProfileChanged;
        public event OnEventSetDpiStages OnEventSetDpiStagesChanged;
        public event OnEventSetDpi OnEventSetDpiChanged;
        public event OnEventSetMappings OnEventSetMappingsChanged;

        public static DeviceEventsClient getInstance()
        {
            return instance;
        }

        internal void RaiseProfileSet(Device device, Guid profileId)
        {
            OnEventSetProfileChanged?.Invoke(device, profileId, true);
            OnProfileChanged?.Invoke(device, profileId);
        }

        internal void RaiseProfileAdded(Device device, int index, Guid profileId)
        {
            OnEventAddProfileChanged?.Invoke(device, index, profileId, true);
        }

        internal void RaiseMappingsSet(Device device, int index, Guid profileId, Mappings mappings)
        {
            OnEventSetMappingsChanged?.Invoke(device, index, profileId, mappings, true);
        }
    }

    public class ProfileControllerClient : IDisposable
    {
        public List<Profile> GetProfilesByDeviceHandle(int handle)
        {
            lock (HostStore.Gate) { return HostStore.Profiles(handle).ToList(); }
        }

        public Profile GetActiveProfileByDeviceHandle(int handle)
        {
            lock (HostStore.Gate) { return HostStore.Active(handle); }
        }

        public void SetActiveProfile(int handle, Guid profileId)
        {
            lock (HostStore.Gate) { HostStore.Active(handle, HostStore.Profiles(handle).First(p => p.ProfileId == profileId)); }
            HostStore.Answer(() => DeviceEventsClient.getInstance().RaiseProfileSet(HostStore.DeviceOf(handle), profileId));
        }

        public Profile AddProfile(int handle, string name)
        {
            Profile profile = new Profile { ProfileId = Guid.NewGuid(), Name = name };
            int index;
            lock (HostStore.Gate)
            {
                HostStore.Profiles(handle).Add(profile);
                index = HostStore.Profiles(handle).Count - 1;
            }
            HostStore.Answer(() => DeviceEventsClient.getInstance().RaiseProfileAdded(HostStore.DeviceOf(handle), index, profile.ProfileId));
            return profile;
        }

        public void Dispose() { }
    }

    public class MappingClient : IDisposable
    {
        public Mappings GetByDeviceHandle(int handle)
        {
            lock (HostStore.Gate)
            {
                Mappings copy = new Mappings();
                copy.AddRange(HostStore.MappingsOf(handle));
                return copy;
            }
        }

        /// <summary>Stores the mapping of a button of a profile on a layer, in place of the one before.</summary>
        public void Set(int handle, Mapping mapping)
        {
            Mappings stored;
            int index;
            lock (HostStore.Gate)
            {
                stored = HostStore.MappingsOf(handle);
                stored.RemoveAll(m => m.ProfileId == mapping.ProfileId && m.ButtonKey == mapping.ButtonKey && m.IsHyperShift == mapping.IsHyperShift);
                stored.Add(mapping);
                index = stored.Count - 1;
            }
            HostStore.Answer(() => DeviceEventsClient.getInstance().RaiseMappingsSet(HostStore.DeviceOf(handle), index, mapping.ProfileId, GetByDeviceHandle(handle)));
        }

        /// <summary>Removes every mapping of a profile, so that its buttons are back to default.</summary>
        public void Reset(int handle, Guid profileId)
        {
            lock (HostStore.Gate) { HostStore.MappingsOf(handle).RemoveAll(m => m.ProfileId == profileId); }
            HostStore.Answer(() => DeviceEventsClient.getInstance().RaiseMappingsSet(HostStore.DeviceOf(handle), -1, profileId, GetByDeviceHandle(handle)));
        }

        public void Dispose() { }
    }

    public class SwapMouseButtonsClient : IDisposable
    {
        public SwapMouseButtons GetByDeviceHandle(int handle)
        {
            lock (HostStore.Gate)
            {
                SwapMouseButtons stored;
                return HostStore.Handedness.TryGetValue(handle, out stored) ? stored : null;
            }
        }

        public void Set(SwapMouseButtons swapMouseButtons)
        {
            lock (HostStore.Gate) { HostStore.Handedness[swapMouseButtons.Device.Handle] = swapMouseButtons; }
        }

        public void Dispose() { }
    }

    public class MacroClient : IDisposable
    {
        public List<Macro> GetAllNameAndIdOnly()
        {
            lock (HostStore.Gate) { return HostStore.Macros.ToList(); }
        }

        public Macro Get(Guid guid)
        {
            lock (HostStore.Gate) { return HostStore.Macros.FirstOrDefault(m => m.Guid == guid); }
        }

        public void Dispose() { }
    }

    public class DefaultMappingClient : IDisposable
    {
        public Task<DefaultMappings> GetByDeviceHandle(int handle)
        {
            return Task.FromResult(new DefaultMappings());
        }

        public void Dispose() { }
    }

    public class LightingEffectsClient : IDisposable
    {
        public List<LightingEffects> LoadLightPacsSync()
        {
            lock (HostStore.Gate) { return HostStore.LightPacs.ToList(); }
        }

        public LightingEffects GetActiveLightPacSync()
        {
            lock (HostStore.Gate) { return HostStore.ActiveLightPac; }
        }

        public void Dispose() { }
    }

    public class OnBoardMemClient : IDisposable
    {
        /// <summary>The profiles stored in the device's on-board slots, in slot order.</summary>
        public List<Profile> GetByDeviceHandle(int handle)
        {
            lock (HostStore.Gate)
            {
                List<Profile> onBoard;
                return HostStore.OnBoard.TryGetValue(handle, out onBoard) ? onBoard.ToList() : new List<Profile>();
            }
        }

        public void Dispose() { }
    }

    public class KeyboardKeysClient : IDisposable
    {
        public void Dispose() { }
    }

    public class KeyHelper : IDisposable
    {
        public void Dispose() { }
    }
}
