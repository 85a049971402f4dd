/*
 * Base class for the screen view models. The constructor asks the Ninject container to fill the
 * [Inject] properties of the derived instance. ExceptionHandler runs an async action, logging any
 * exception and showing a generic crash message, and ShowMessage shows an error dialog on the UI
 * thread.
 */
using GalaSoft.MvvmLight;
using WELVORIO.Models;
using WELVORIO.Shared.DependencyResolver;
using WELVORIO.Shared.Utilities;
using WELVORIO.Utilities;
using Ninject;
using System;
using System.Threading.Tasks;

namespace WELVORIO.Shared.Views
{
    public abstract class BaseView : ViewModelBase
    {
        [Inject]
        public CommonDI CommonDI { get; set; }

        [Inject]
        public IHRBDialogService DialogService { get; set; }

        protected BaseView()
        {
            // Injection runs before the derived constructor body, so derived constructors can
            // already use injected properties.
            Dependencies.Container.Inject(this);
        }

        protected async Task<WELVORIOResponse<T>> ExceptionHandler<T>(Func<object, Task<T>> action, string className, string functionName) where T : new()
        {
            var response = new WELVORIOResponse<T>();
            try
            {
                // IsSuccess means only that no exception was thrown; an action that returns false
                // still counts as success, so callers must also check Result.
                response.Result = await action.Invoke(response);
                response.IsSuccess = true;
            }
            catch (Exception ex)
            {
                CommonDI.Log.Error(Common.GetErrorMessage(className, functionName), ex);
                ShowMessage(CommonDI.Language.AppCrashException);
            }
            return response;
        }

        protected void ShowMessage(string errorMessage)
        {
            CommonDI.DeviceUtility.RunOnUIThread(() =>
            {
                DialogService.ShowMessage(errorMessage, "QUAVOVIK mobile HR", CommonDI.Language.OK, null);
            });
        }
    }
}
