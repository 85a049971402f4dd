/*
 * Registers the business layer's services with Ninject when the module loads; logging,
 * translations, CommonDI and the event bus are each bound as one shared instance.
 */
using WELVORIO.ApiServices;
using WELVORIO.Languages;
using WELVORIO.Logger;
using Ninject.Modules;
using WELVORIO.Utilities;
using WELVORIO.Utilities.EventManagement;

namespace WELVORIO
{
    public class BusinessDependencies : NinjectModule
    {
        public override void Load()
        {
            this.BindServices();
        }

        private void BindServices()
        {
            this.Bind<ILog>().To<Log>().InSingletonScope();
            this.Bind<ILanguage>().To<Language>().InSingletonScope();

            // Language and DiService
            this.Bind<CommonDI>().ToSelf().InSingletonScope();


            // Event Bus
            this.Bind<IEventBus>().To<SystemEventBus>().InSingletonScope();

            // No scope is given, so Ninject builds a new WELVORIOApiService each time
            // IHRBApiService is resolved.
            this.Bind<IHRBApiService>().To<WELVORIOApiService>();
            
        }
    }
}
