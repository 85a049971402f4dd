/*
 * Implements the Android screens and services of the HR client: splash, server-address setup,
 * login, home menu, document viewers, the application class and the push-notification services.
 * Control starts in SplashActivity, which configures the app, checks the network and opens either
 * the address screen or the login screen depending on whether an IP address is already stored.
 * Each BaseActivity subclass gets a view model through Ninject property injection, looks up its
 * widgets, wires events, sets localized labels and, where needed, binds text fields two-way to
 * view-model properties. Navigation happens by building intents in click handlers after the view
 * model reports success. The Firebase services keep the device token in the shared preferences and
 * show incoming notifications that reopen the splash screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Firebase;
using Firebase.Iid;
using Firebase.Messaging;
using GalaSoft.MvvmLight.Helpers;
using WELVORIO.ApiServices;
using WELVORIO.Droid.Adapters;
using WELVORIO.Droid.Infrastructure.Utilities;
using WELVORIO.Droid.UI;
using WELVORIO.Languages;
using WELVORIO.Models;
using WELVORIO.Shared;
using DependencyResolver = WELVORIO.Shared.DependencyResolver;
using WELVORIO.Shared.Delegates;
using WELVORIO.Shared.Logger;
using WELVORIO.Shared.Utilities;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;
using Ninject;
using Ninject.Parameters;
using Ninject.Syntax;
using ApplicationInfoFlags = Android.Content.PM.ApplicationInfoFlags;
using Console = System.Console;
using Object = Java.Lang.Object;
using ValueType = System.ValueType;

namespace WELVORIO.Droid
{
    /// <summary>
    /// NoHistory keeps this screen out of the back stack, so once the user leaves it, Back does not
    /// return to the address form.
    /// </summary>
    [Activity(Label = "IP Address & Port Config",
     NoHistory = true)]
    public class IPPortConfigActivity : BaseActivity
    {
        protected override int LayoutId => Resource.Layout.IPPortConfigLayout;
        /// <summary>
        /// Filled by Ninject property injection, so it is only usable once the dependency container
        /// has injected this activity.
        /// </summary>
        [Ninject.InjectAttribute] 
        public IPPortConfigView Vm { get; set; }

        Button            _connectService;
        EditText          _ipAddress;
        EditText          _port;
        RelativeLayout    _mainFrame;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            TryGetAllRequiredPermission();
        }

        protected override void InitializeUI()
        {
            base.InitializeUI();
            _connectService = FindViewById<Button>(Resource.Id.connectServices);
            _ipAddress      = FindViewById<EditText>(Resource.Id.ipAddress);
            _port           = FindViewById<EditText>(Resource.Id.port);
            _mainFrame      = FindViewById<RelativeLayout>(Resource.Id.mainFrame);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _connectService.Click += ConnectServiceOnClick;
            _mainFrame.Touch      += HideKeyboardOnTouch;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            _ipAddress.Hint        = language.IpAddress;
            _port.Hint             = language.Port;
            _connectService.Text   = language.ConnectWithServices;
        }

        protected override void ConfigureBindings()
        {
            // Attaches an empty TextChanged handler before the two-way binding below is set up.
            _ipAddress.TextChanged += (sender, args) => { };
            base.ConfigureBindings();

            // Two-way bindings keep the typed address and port in the view model, which
            // ConnectWithService then reads instead of reading the EditTexts.
            this.Bind(() => Vm.IPAddress,
                      () => _ipAddress.Text,
                      BindingMode.TwoWay);

            this.Bind(() => Vm.Port,
                      () => _port.Text,
                      BindingMode.TwoWay);
        }

        /// <summary>
        /// The progress dialog covers the awaited connection attempt. LoginActivity opens only when
        /// the view model reports true; on false the user stays on the form. In both cases the
        /// dialog is hidden afterward.
        /// </summary>
        private async void ConnectServiceOnClick(object sender, EventArgs eventArgs)
        {
            ShowProgressDialog();
            var isConnect = await Vm.ConnectWithService();
            if (isConnect)
            {
                var intent = new Intent(this, typeof(LoginActivity));
                // ClearTop reuses an existing LoginActivity in the task rather than stacking a
                // second copy.
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            }

            HideProgressDialog();
        }
    }

    [Activity(Label = "Home")]
    public class HomeActivity : BaseActivity
    {
        RelativeLayout    _profileLayout;
        RelativeLayout    _newsLayout;
        RelativeLayout    _absencesLayout;
        TextView          _logOutLabel;
        TextView          _profileLabel;
        TextView          _newsLabel;
        TextView          _absencesLabel;

        protected override int LayoutId => Resource.Layout.HomeLayout;

        [Ninject.InjectAttribute]
        public HomeView Vm { get; set; }

        [Ninject.InjectAttribute]
        public IHRBDialogService DialogService { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            TryGetAllRequiredPermission();
        }

        protected override void InitializeUI()
        {
            base.InitializeUI();
            _profileLayout        = FindViewById<RelativeLayout>(Resource.Id.profileLayout);
            _newsLayout           = FindViewById<RelativeLayout>(Resource.Id.newsLayout);
            _absencesLayout       = FindViewById<RelativeLayout>(Resource.Id.absencesLayout);
            _profileLabel         = FindViewById<TextView>(Resource.Id.profileLabel);
            _newsLabel            = FindViewById<TextView>(Resource.Id.newsLabel);
            _absencesLabel        = FindViewById<TextView>(Resource.Id.absencesLabel);
            _logOutLabel          = FindViewById<TextView>(Resource.Id.logOutLabel);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _profileLayout.Click  += ProfileLayoutOnClick;
            _newsLayout.Click     += NewsLayoutOnClick;
            _absencesLayout.Click += AbsencesLayoutOnClick;
            _logOutLabel.Click    += LogOutLabelOnClick;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            _newsLabel.Text        = language.News;
            _profileLabel.Text     = language.Profile;
            _absencesLabel.Text    = language.Absences;
            _logOutLabel.Text      = language.LogOut;
            // The action bar title is a fixed literal rather than a value from the language
            // object, so it does not change with the chosen language.
            ActionbarTitle         = "Lumora mobile HR";
        }

        /// <summary>
        /// ProfileLayoutOnClick, AbsencesLayoutOnClick and NewsLayoutOnClick each open one section
        /// screen with ClearTop, so returning to a section already in the task brings that instance
        /// forward instead of adding another.
        /// </summary>
        private void ProfileLayoutOnClick(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(ProfileActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void AbsencesLayoutOnClick(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(AbsencesActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void NewsLayoutOnClick(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(NewsActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        /// <summary>
        /// Leaves the home screen only when Vm.Logout reports success; on failure nothing changes
        /// on screen.
        /// </summary>
        private async void LogOutLabelOnClick(object sender, EventArgs eventArgs)
        {
            var success = await Vm.Logout();
            if (success)
            {
                var intent = new Intent(this,
                                       typeof(LoginActivity));
                // ClearTask with NewTask clears the current task and starts LoginActivity as its
                // root, so Back after logging out cannot reach the home screen or the screens
                // opened from it.
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
            }
        }
    }
    
    [Activity(Label = "Login")]
    public class LoginActivity : BaseActivity
    {
        protected override int LayoutId => Resource.Layout.LoginLayout;

        [Ninject.InjectAttribute]
        public LoginView Vm { get; set; }

        ImageView      _settingButton;
        ImageView      _garretorImage;
        ImageView      _rememberMeImage;
        
        Button       _login;
        Button       _forgotPassword;
        EditText       _username;
        EditText       _password;
        TextView       _rememberMe;
        RelativeLayout _mainFrame;
        
        LinearLayout   _rememberMeLayout;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            TryGetAllRequiredPermission();
        }

        protected override void InitializeUI()
        {
            base.InitializeUI();
            _settingButton      = FindViewById<ImageView>(Resource.Id.loginSettingButton);
            
            _garretorImage       = FindViewById<ImageView>(Resource.Id.GarretorImageView);
            _rememberMeImage    = FindViewById<ImageView>(Resource.Id.loginRememberMeImage);
            // Clips the logo to its view outline, so the image follows the shape of the view
            // background.
            _garretorImage.ClipToOutline = true;
            
            _login              = FindViewById<Button>(Resource.Id.login);
            _forgotPassword     = FindViewById<Button>(Resource.Id.forgotPassword);
            _username           = FindViewById<EditText>(Resource.Id.loginUsername);
            _password           = FindViewById<EditText>(Resource.Id.loginPassword);
            _rememberMe         = FindViewById<TextView>(Resource.Id.loginRememberMe);
            _rememberMeLayout   = FindViewById<LinearLayout>(Resource.Id.rememberMeLayout);
            _mainFrame          = FindViewById<RelativeLayout>(Resource.Id.mainFrame);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _settingButton.Click    += SettingButtonOnClick;
            _login.Click            += LoginOnClick;
            _forgotPassword.Click   += ForgotPasswordOnClick;
            _password.EditorAction  += PasswordOnEditorAction;
            _mainFrame.Touch        += HideKeyboardOnTouch;
            // Subscribes to the view model's logo event so a logo URL that arrives later is shown
            // without reloading the screen.
            Vm.LogoChangedEvent     += LogoChangedEvent;
            _rememberMeLayout.Click += RememberMeLayoutOnClick;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            _username.Hint         = language.User;
            _password.Hint         = language.Password;
            _rememberMe.Text       = language.RememberMe;
            _login.Text            = language.Login;
            _forgotPassword.Text   = language.ForgotPassword;
        }

        protected override void ConfigureBindings()
        {
            base.ConfigureBindings();
            this.Bind(() => Vm.Username,
                      () => _username.Text,
                      BindingMode.TwoWay);

            this.Bind(() => Vm.Password,
                      () => _password.Text,
                      BindingMode.TwoWay);
            
            // Called after the bindings so the checkbox image matches the RememberMe value the
            // view model starts with.
            SetRememberMeImage();
        }

        /// <summary>
        /// Remember-me is kept only in the view model. The image is redrawn right after each flip
        /// because no binding updates it.
        /// </summary>
        private void RememberMeLayoutOnClick(object sender, EventArgs eventArgs)
        {
            Vm.RememberMe = !Vm.RememberMe;
            //Setting remember me image.
            SetRememberMeImage();
        }

        private void SetRememberMeImage()
        {
            _rememberMeImage.SetImageResource(Vm.RememberMe ? Resource.Drawable.check_box_checked : Resource.Drawable.check_box);
        }
        
        /// <summary>
        /// Pressing Done on the keyboard while in the password field runs the same login path as
        /// tapping the button, through PerformClick.
        /// </summary>
        private void PasswordOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                //Hide virtual keyboard.
                var manager = (InputMethodManager)GetSystemService(InputMethodService);
                // ToggleSoftInput switches the keyboard state; here it is used while the keyboard
                // is open after typing, which closes it.
                manager.ToggleSoftInput(ShowFlags.None, HideSoftInputFlags.None);
                _login.PerformClick();
            }
        }

        /// <summary>
        /// Opens the address screen from the login screen so the server address and port can be
        /// changed later.
        /// </summary>
        private void SettingButtonOnClick(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(IPPortConfigActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        /// <summary>
        /// The login call runs inside Task.Run on a thread-pool thread. HomeActivity starts only
        /// when the call succeeded and the server result is true. A failed call or a false result
        /// leaves the user on the login screen once the dialog is hidden.
        /// </summary>
        private void LoginOnClick(object sender, EventArgs eventArgs)
        {
            ShowProgressDialog();
            Task.Run(async () =>
                     {
                var response = await Vm.Login();
                if (response.IsSuccess && response.Result)
                {
                    var intent = new Intent(this,
                                           typeof(HomeActivity));
                    // The home screen becomes the root of a new task, so Back from it does not
                    // return to the login form.
                    intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                    StartActivity(intent);
                }
                HideProgressDialog();
            });
        }

        /// <summary>
        /// Shows the progress dialog, runs the view model's forgot-password request on a
        /// thread-pool thread and hides the dialog when it finishes. The result is not checked
        /// here.
        /// </summary>
        private void ForgotPasswordOnClick(object sender, EventArgs eventArgs)
        {
            ShowProgressDialog();

            Task.Run(async () =>
                     {
                         await Vm.ForgotPassword();
                         HideProgressDialog();
                     });
        }

        /// <summary>
        /// Loads the image at the view model's current LogoUrl into the logo view each time the
        /// view model raises the event.
        /// </summary>
        private void LogoChangedEvent()
        {
            _garretorImage.SetImageFromUrl(Vm.LogoUrl);
        }
    }

    /// <summary>
    /// Launcher entry point. NoHistory drops the splash from the back stack, so Back from the next
    /// screen does not show it again.
    /// </summary>
    [Activity(Label        = "@string/ApplicationName", 
              Icon         = "@drawable/Icon",
              Theme        = "@style/Theme.SplashScreen",
              MainLauncher = true,
              NoHistory    = true, 
              ScreenOrientation = ScreenOrientation.Portrait)
     ]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// OnCreate is async void so configuration can be awaited. Android treats creation as
        /// complete at the first await, and the rest continues afterward.
        /// </summary>
        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            await FinishedLaunching();
        }

        public async Task FinishedLaunching()
        {
            // AppConfiguration must finish Configure before CommonDI is resolved and any screen
            // starts, because the screens that follow depend on the configured container.
            await DependencyResolver.Dependencies.Container.Get<AppConfiguration>().Configure();
            var dependencies = DependencyResolver.Dependencies.Container.Get<CommonDI>();

            // Without a network the app shows the localized message and finishes without opening
            // any screen.
            if(!dependencies.DeviceUtility.IsNetworkAvailable())
            {
                Toast.MakeText(this, dependencies.Language.ConnectionIsNotAvailable, ToastLength.Long).Show();
                Finish();
                return;
            }
            LaunchMainActivity();
        }

        /// <summary>
        /// A stored IP address, for example one saved by an earlier run of the address screen,
        /// leads straight to login. A null or empty value sends the user to the address screen
        /// first.
        /// </summary>
        private void LaunchMainActivity()
        {
            var ipAddress = DependencyResolver.Dependencies.Container.Get<IAppPreferences>().IPAddress;
            if (!string.IsNullOrEmpty(ipAddress))
            {
                StartActivity(typeof(LoginActivity));
                return;
            }
        
            StartActivity(typeof(IPPortConfigActivity));
        }
    }

    /// <summary>
    /// Declaring Orientation here means rotation does not go through normal activity recreation.
    /// The saved-state path in OnCreate still covers other cases where the activity is recreated.
    /// </summary>
    [Activity(Label = "View Document", ConfigurationChanges = ConfigChanges.Orientation)]
    public class ViewDocumentActivity : BaseActivity
    {
        protected override int LayoutId => Resource.Layout.ViewDocumentLayout;

        [Ninject.InjectAttribute]
        public ViewDocumentView Vm { get; set; }

        private ViewPager                _viewPager;
        private UITextView               _pageNumber;
        /// <summary>
        /// The adapter holds Vm.Images. Adapter-refresh and page-count calls are made through this
        /// field after the view model changes the images.
        /// </summary>
        private ImageFragmentStatePagerAdapter _imageFragmentPagerAdapter;

        protected override void InitializeUI()
        {
            base.InitializeUI();
            _viewPager              = FindViewById<ViewPager>(Resource.Id.viewPager);
            _imageFragmentPagerAdapter = new ImageFragmentStatePagerAdapter(this, Vm.Images);
            _viewPager.Adapter      = _imageFragmentPagerAdapter;
            _pageNumber             = FindViewById<UITextView>(Resource.Id.pageNumber);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            Vm.NotifyChanged     += VmOnNotifyChanged;
            _viewPager.PageSelected += ViewPagerOnPageSelected;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            ActionbarTitle = language.ViewDocument;
        }

        /// <summary>
        /// Images are restored from the bundle before base.OnCreate, so any setup that reads
        /// Vm.Images, such as building the pager adapter, sees the saved list. A fresh start loads
        /// from the server; a restored start only refreshes the adapter and the counter.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            if(savedInstanceState != null)
            {
                Vm.Images = JsonHelper.JsonDeserialize<List<string>>(savedInstanceState.GetString("PageData"));
            }
            
            base.OnCreate(savedInstanceState);
            if(savedInstanceState == null)
                LoadImages();
            else
                VmOnNotifyChanged();
        }

        /// <summary>
        /// Saves the current image list as JSON under "PageData", the key OnCreate reads back.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.Images));
        }

        private void ViewPagerOnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            SetPageCount();
        }

        /// <summary>
        /// The view model can raise NotifyChanged from a background thread, so the adapter refresh
        /// and the label update are sent to the UI thread.
        /// </summary>
        private void VmOnNotifyChanged()
        {
            RunOnUiThread(() =>
                          {
                _imageFragmentPagerAdapter.NotifyDataSetChanged();
                SetPageCount();
            });
        }

        /// <summary>
        /// The counter is cleared before loading because the adapter is still empty. RecordId comes
        /// from the "ResultIntent" extra, which defaults to 0 when the extra is missing.
        /// </summary>
        private async void LoadImages()
        {
            SetPageCount();
            ShowProgressDialog();
            Vm.RecordId = Intent.GetIntExtra("ResultIntent", 0);
            await Vm.LoadImages();
            HideProgressDialog();
        }

        /// <summary>
        /// Shows the one-based page over the total. For example, CurrentItem 2 with 5 images gives
        /// "3\5", because the literal "\\" is a single backslash. With no images the label is
        /// empty.
        /// </summary>
        private void SetPageCount()
        {
            if(_imageFragmentPagerAdapter.Count == 0)
            {
                _pageNumber.Text = "";
            }
            else
            {
                _pageNumber.Text = (_viewPager.CurrentItem + 1).ToString() + "\\" + _imageFragmentPagerAdapter.Count.ToString(); 
            }
        }
    }
    
    [Activity(Label = "View Document")]
    public class ViewSingleDocumentActivity : BaseActivity
    {
        private ImageView            _imageView;
        protected override int LayoutId => Resource.Layout.ViewSingleDocumentLayout;

        protected override void InitializeUI()
        {
            base.InitializeUI();
            _imageView = FindViewById<ImageView>(Resource.Id.imageView);
            // The "ImageBase" extra holds a file path. The whole file is read into memory and
            // decoded as one bitmap.
            var filename = Intent.GetStringExtra("ImageBase");
            var file = System.IO.File.ReadAllBytes(filename);
            using (var imageBitmap = BitmapFactory.DecodeByteArray(file, 0, file.Length))
            {
                // Shows the decoded bitmap, then disposes it and forces a garbage collection.
                _imageView.SetImageBitmap(imageBitmap);
                imageBitmap.Dispose();
                GC.Collect();
            }
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            ActionbarTitle = language.ViewDocument;
        }
    }

    /// <summary>
    /// The custom Application class runs before any activity, so Firebase, logging and error
    /// handlers are ready before the splash screen starts.
    /// </summary>
    [Application(Debuggable = false, Theme = "@style/Theme.AppTheme")]
    public class ApplicationStart : Application
    {
        /// <summary>
        /// Static access to the single application instance, assigned when the runtime constructs
        /// it.
        /// </summary>
        public static ApplicationStart Current { get; private set; }
        ILog _log;
        /// <summary>
        /// This handle-and-ownership constructor is the one Xamarin.Android uses when Android
        /// creates the application object from Java.
        /// </summary>
        public ApplicationStart(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            Current = this;
        }
  
        public override void OnCreate()
        {
            // Firebase is initialized first so the messaging services below can get a token and
            // receive messages.
            FirebaseApp.InitializeApp(this);
            // LogConfiguration is resolved before ILog is fetched; only the resolution is needed
            // here, and the result is not kept.
            DependencyResolver.Dependencies.Container.Get<LogConfiguration>();
            _log = DependencyResolver.Dependencies.Container.Get<ILog>();
            _log.CanLogInfo = true;
            RegisterErrorHandler();
            base.OnCreate();
        }

        public void RegisterErrorHandler()
        {
            // Registers two hooks: the Android hook sees exceptions raised through the Android
            // runtime, and the AppDomain hook sees exceptions reaching the managed domain
            // unhandled.
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledExceptionRaiser;
            AppDomain.CurrentDomain.UnhandledException  += CurrentDomainOnUnhandledException;
        }

        /// <summary>
        /// Only logs. The exception object is serialized to JSON so its details go into the text of
        /// the log entry.
        /// </summary>
        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _log.Error("UnHandled Current Domain Exception : " + JsonHelper.JsonSerializer(e.ExceptionObject));
        }

        private void AndroidEnvironmentOnUnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // Marking the exception as handled makes the runtime consider it dealt with after it
            // is logged here.
            e.Handled = true;
            _log.Error("UnHandled Android Environment Exception", e.Exception);
        }
    }
    
    /// <summary>
    /// Only shows the Main layout. It has no view model, events or labels of its own.
    /// </summary>
    [Activity(Label = "Dashboard")]
    public class MainActivity : BaseActivity
    {
        protected override int LayoutId => Resource.Layout.Main;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }

    /// <summary>
    /// Registered for the instance-ID event, so Firebase calls OnTokenRefresh whenever the device
    /// token is created or replaced.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class WELVORIOFirebaseIdService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            var token = FirebaseInstanceId.Instance.Token;
            SendRegistrationToServer(token);
        }

        void SendRegistrationToServer(string token)
        {
            SetToken(token);
            Console.WriteLine(token);
        }
        
        // The token is always logged and stored in preferences. It is sent to the server, together
        // with the device identity, only when a username is stored. Otherwise the token just waits
        // in preferences.
        private void SetToken(string token)
        {
            DependencyResolver.Dependencies.Container.Get<ILog>().Info($"Firebase: {token}");
            var preference = DependencyResolver.Dependencies.Container.Get<IAppPreferences>();
            preference.FCMToken = token;

            if (!string.IsNullOrEmpty(preference.Username))
            {
                var _apiService = DependencyResolver.Dependencies.Container.Get<IHRBApiService>();
                var deviceUtility = DependencyResolver.Dependencies.Container.Get<IDeviceUtility>();
                _apiService.SendToken(deviceUtility.DeviceIdentity,preference.FCMToken);
            }
        }
    }
    
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class WELVORIOFirebaseMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            // Only the notification part of the message is used; data-only messages carry no
            // notification part, so they show nothing.
            if (message.GetNotification() != null)
                SendNotification(message.GetNotification());
        }
        
        void SendNotification(RemoteMessage.Notification notification)
        {
            // Tapping the notification reopens the app through SplashActivity, so the normal
            // configuration and network check run again.
            var intent = new Intent(this, typeof(SplashActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            // OneShot lets this pending intent be used only once, and request code 0 is passed for
            // it.
            PendingIntent pendingIntent = PendingIntent.GetActivity(this,
                                                                    0,
                                                                    intent,
                                                                    PendingIntentFlags.OneShot);
            // The second argument is the notification channel id that the notification is posted
            // to.
            var notificationBuilder = new NotificationCompat.Builder(this, "Lumora Mobile HR News")
                .SetSmallIcon(Resource.Drawable.notificationIcon)
                .SetContentTitle(notification.Title)
                .SetContentText(notification.Body)
                .SetAutoCancel(true)
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .SetContentIntent(pendingIntent);

            NotificationManager notificationManager =
                NotificationManager.FromContext(this);
            var random = new Random();
            // A random id keeps each notification separate, so a new one normally appears next to
            // earlier ones instead of replacing them. Two equal random ids would replace each
            // other.
            notificationManager.Notify(random.Next(), notificationBuilder.Build());
        }
    }
}
