/* Stands in for JimBobBennett.MvvmLight.AppCompat: MvvmLight's IDialogService shown as an alert
   dialog on the top activity; each task completes when a button is pressed. */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidHost;
using GalaSoft.MvvmLight.Views;

namespace JimBobBennett.MvvmLight.AppCompat
{
    /// <summary>
    /// Every dialog is built on the UI thread over the top activity, or over the application when
    /// none is open; its task ends true from the confirm button and false from cancel or dismissal,
    /// after the callback runs.
    /// </summary>
    public class AppCompatDialogService : IDialogService
    {
        public Task ShowError(string message, string title, string buttonText, Action afterHideCallback) =>
            Show(message, title, buttonText, null, result => afterHideCallback?.Invoke());

        public Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback) =>
            ShowError(error?.Message, title, buttonText, afterHideCallback);

        public Task ShowMessage(string message, string title) => Show(message, title, null, null, null);

        public Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback) =>
            Show(message, title, buttonText, null, result => afterHideCallback?.Invoke());

        public Task<bool> ShowMessage(string message, string title, string buttonConfirmText, string buttonCancelText, Action<bool> afterHideCallback) =>
            Show(message, title, buttonConfirmText, buttonCancelText ?? "Cancel", afterHideCallback);

        public Task ShowMessageBox(string message, string title) => ShowMessage(message, title);

        private static Task<bool> Show(string message, string title, string confirmText, string cancelText, Action<bool> afterHideCallback)
        {
            var done = new TaskCompletionSource<bool>();
            var device = Device.Require();
            void Close(bool result)
            {
                afterHideCallback?.Invoke(result);
                done.TrySetResult(result);
            }
            device.RunOnUi(() =>
            {
                var builder = new AlertDialog.Builder((Context)device.TopActivity ?? device.App)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(confirmText ?? "OK", (sender, args) => Close(true));
                if (cancelText != null)
                {
                    builder.SetNegativeButton(cancelText, (sender, args) => Close(false));
                }
                builder.Show().CancelCallback = () => Close(false);
            });
            return done.Task;
        }
    }
}
