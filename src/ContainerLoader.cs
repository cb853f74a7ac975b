/*
 * Registers a sensor calibration client and the Orca5 calibration view model as single shared
 * instances in a Unity container, then disposes the client and unloads the view model at shutdown.
 * Init must run before Unload, which resolves those registrations.
 */
using Ixtelin.Synapse3.Common;
using Unity;

namespace Ixtelin.AvaT1Refresh.UI
{
    internal class ContainerLoader
    {
        UnityContainer _container;

        public ContainerLoader(UnityContainer container)
        {
            _container = container;
        }

        internal void Init()
        {
            // Container-controlled lifetime makes every later resolve return the same instance, so
            // Unload reaches the objects already in use.
            _container.RegisterType<ISensorCalibrationClientV2, SensorCalibrationV2Clientcs>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            _container.RegisterType<Synapse3.CalibrationControlVM.Orca5.Orca5CalibrationViewModel>(new Unity.Lifetime.ContainerControlledLifetimeManager());
        }

        internal void Unload()
        {
            _container.Resolve<ISensorCalibrationClientV2>().Dispose();
            (_container.Resolve<Synapse3.CalibrationControlVM.Orca5.Orca5CalibrationViewModel>(new Unity.Resolution.ParameterOverride("deviceInfo",
                ApplicationSetting.GetApplicationSettingInstance().CurrentDevice
                )) as Synapse3.CalibrationControlVM.BaseCalibrationViewModel).OnUnLoad();
        }
    }
}
