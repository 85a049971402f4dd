/*
 * Gives the app's screens a common lifecycle: injection in the constructor, a fixed setup order in
 * OnCreate, a blocking progress overlay, runtime permission helpers, and relabelling when the
 * language changes. Subclasses supply LayoutId and override InitializeUI, ConfigureBindings,
 * InitializeEvents and SetLanguageLabel, calling the base versions so each layer adds its own
 * views, bindings and handlers. SetLanguageLabel runs on every resume and again whenever an
 * ILanguage message arrives on the event bus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WELVORIO.Droid.Infrastructure.Utilities;
using WELVORIO.Languages;
using WELVORIO.Shared;
using WELVORIO.Utilities;
using WELVORIO.Utilities.EventManagement;
using Dialog = Android.App.Dialog;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using IMenu = Android.Views.IMenu;
using MenuItem = Android.Views.IMenuItem;
using Uri = Android.Net.Uri;

namespace WELVORIO.Droid
{
    public abstract class BaseActivity : ExtendedActionBarBase, IBindingHelper
    {
        /// <summary>
        /// Created in InitializeUI, so Show/HideProgressDialog must not run before that step.
        /// </summary>
        protected ProgressDialog ProgressDialog;

        protected abstract int LayoutId { get; }
        [Ninject.Inject]
        public CommonDI CommonDI { get; set; }
        [Ninject.Inject]
        public IEventBus EventBus { get; set; }
        protected BaseActivity()
        {
            Bindings = new List<Binding>();
            // Fills [Inject] properties, including subclass ones such as Vm, at construction. That
            // is why subclasses can use Vm in OnCreate before calling base.OnCreate.
            Shared.DependencyResolver.Dependencies.Container.Inject(this);
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetSoftInputMode(SoftInput.AdjustPan);
            // The content view has to be set before InitializeUI calls FindViewById. UI setup then
            // comes before bindings and events, which use the views it found.
            SetContentView(LayoutId);
            SetCustomActionBar();
            InitializeUI(savedInstanceState);
            ConfigureBindings();
            InitializeEvents();
            // Subscribes each time OnCreate runs, and OnDestroy unsubscribes; LanguageChanged then
            // relabels the screen.
            EventBus.Subscribe<ILanguage>(LanguageChanged);
        }

        protected void ShowProgressDialog()
        {
            RunOnUiThread(() => { 
                // Locks orientation while the overlay is visible so a rotation cannot recreate the
                // screen mid-operation; HideProgressDialog sets Sensor to allow rotation again.
                RequestedOrientation = ScreenOrientation.Locked;
                ProgressDialog.Show();
            });
        }

        protected void HideProgressDialog()
        {
            RunOnUiThread(() => { 
                RequestedOrientation = ScreenOrientation.Sensor;
                ProgressDialog.Hide();
            });
        }

        protected bool TryGetStoragePermission()
        {
            string[] permissions = { Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.ReadExternalStorage };
            // Below API 23 permissions are granted at install, so the method returns true without
            // asking.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Checks only the read permission but requests both. Returning false means the
                // request with code 100 is pending and its outcome arrives in the permission
                // callback.
                if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) != (int)Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, permissions, Infrastructure.RequestCode.StoragePermissionRequestCode);
                    return false;
                }
            }
            return true;
        }

        protected void TryGetAllRequiredPermission()
        {
            var permissions = new List<string>();
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Requests storage (code 100) only when write is not granted. Nothing is returned,
                // so callers learn the outcome from the permission callback.
                if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != (int)Permission.Granted)
                {
                    permissions.AddRange(new[] { Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.ReadExternalStorage });
                }
                if (permissions.Any())
                {
                    RunOnUiThread(() =>
                    {
                        ActivityCompat.RequestPermissions(this, permissions.ToArray(), Infrastructure.RequestCode.StoragePermissionRequestCode);
                    });
                }
            }
        }

        protected bool TryGetCameraPermission()
        {
            string[] permissions = { Android.Manifest.Permission.Camera };
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != (int)Permission.Granted)
                {
                    // Uses code 101, which keeps camera results apart from the storage requests
                    // that use 100.
                    RequestPermissions(permissions, Infrastructure.RequestCode.CameraPermissionRequestCode);
                    return false;
                }
            }
            return true;
        }

        public List<Binding> Bindings { get; set; }

        protected virtual void InitializeUI(Bundle savedInstanceState)
        {
            // The default ignores the saved state and runs the parameterless setup.
            InitializeUI();
        }

        protected virtual void InitializeUI()
        {
            // The spinner is not cancelable by Back or an outside touch, so only
            // HideProgressDialog dismisses it. Its message is taken once from the current
            // language.
            ProgressDialog = new ProgressDialog(this, Resource.Style.HorderFullScreenProgressTheme)
            {
                Indeterminate = true
            };
            ProgressDialog.SetCanceledOnTouchOutside(false);
            ProgressDialog.SetCancelable(false);
            ProgressDialog.SetMessage(CommonDI.Language.ReadingDataPleaseWait);
            ProgressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
        }
        protected virtual void InitializeEvents()
        {

        }
        protected virtual void ConfigureBindings()
        {

        }

        protected virtual void SetLanguageLabel(ILanguage language)
        {

        }

        private void LanguageChanged(ILanguage language)
        {
            // Ignores the argument and reads CommonDI.Language instead, updating the labels on the
            // UI thread.
            CommonDI.DeviceUtility.RunOnUIThread(() =>
            {
                SetLanguageLabel(CommonDI.Language);
            });
        }

        protected override void OnResume()
        {
            // Relabels before base.OnResume every time the screen returns to the foreground, so a
            // language changed elsewhere shows up here.
            SetLanguageLabel(CommonDI.Language);
            base.OnResume();
        }

        protected override void OnDestroy()
        {
            EventBus.Unsubscribe<ILanguage>(LanguageChanged);
            base.OnDestroy();
        }

        protected void HideKeyboardOnTouch(object sender, View.TouchEventArgs touchEventArgs)
        {
            // With no focused view there is no window token to hide the keyboard from.
            if (CurrentFocus == null)
                return;
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
        }
    }
}
