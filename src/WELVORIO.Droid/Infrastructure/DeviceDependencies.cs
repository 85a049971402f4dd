/*
 * Ninject module that binds the Android implementations of the device services, each as a single
 * shared instance.
 */
using WELVORIO.Droid.Infrastructure.DeviceHelper;
using WELVORIO.Shared.DependencyResolver;
using WELVORIO.Shared.Utilities;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;
using Ninject.Modules;

namespace WELVORIO.Droid.Infrastructure
{
    public class DeviceDependencies : NinjectModule
    {
        public override void Load()
        {
            Bind<IPathProvider>().To<PathProvider>().InSingletonScope();
            Bind<IDeviceUtility>().To<DeviceUtility>().InSingletonScope();
            // ApplicationStart.Current is read when Load runs, so it must already be set when the
            // module is loaded.
            Bind<IAppPreferences>().To<AppPreferences>().InSingletonScope().WithConstructorArgument(typeof(Android.Content.Context), ApplicationStart.Current);
            Bind<IHRBDialogService>().To<WELVORIODialogService>().InSingletonScope();
        }
    }
}
