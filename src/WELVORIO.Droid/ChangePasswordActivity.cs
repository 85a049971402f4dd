/*
 * Lets the user type and repeat a new password, sends it through the injected view model, and
 * shows a live strength label. The two text fields are bound two-way to Vm.NewPassword and
 * Vm.ConfirmPassword, so the view model already holds the typed text when Save is tapped. The view
 * model raises PasswordStrengthChanged with a label and RGB colour, which is applied on the UI
 * thread. Save shows a progress dialog, awaits Vm.ChangePassword on a pool thread, and closes the
 * screen only when the call succeeded and returned true.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WELVORIO.Droid.Infrastructure.Utilities;
using WELVORIO.Droid.UI;
using WELVORIO.Languages;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "Change Password")]
    public class ChangePasswordActivity : BaseActivity
    {
        private EditText _newPassword;
        private EditText _repeatPassword;
        private Button _save;
        private TextView _passwordStrength;
        private RelativeLayout _mainFrame;
        private ImageView _backButton;
        private ImageView _garretorImage;

        [Inject]
        public ChangePasswordView Vm { get; set; }

        protected override int LayoutId => Resource.Layout.activity__change_password;

        protected override void InitializeUI()
        {
            base.InitializeUI();

            _newPassword = FindViewById<EditText>(Resource.Id.im__change_password__new_password);
            _repeatPassword = FindViewById<EditText>(Resource.Id.im__change_password__repeat_password);
            _save = FindViewById<Button>(Resource.Id.im__change_password__save_button);
            _passwordStrength = FindViewById<TextView>(Resource.Id.im__change_password__password_strength);
            // Cleared so no strength label shows until the view model reports one.
            _passwordStrength.Text = "";
            _mainFrame = FindViewById<RelativeLayout>(Resource.Id.im__change_password__main_frame);
            _backButton = FindViewById<ImageView>(Resource.Id.im__change_password__back_button);
            _garretorImage = FindViewById<ImageView>(Resource.Id.im__change_password__image);
            // Makes the picture follow the shape of its view's outline instead of drawing past it.
            _garretorImage.ClipToOutline = true;

            // With no logo URL the image keeps whatever the layout gives it.
            if (!string.IsNullOrEmpty(Vm.LogoUrl))
            {
                ComponantHelper.SetImageFromUrl(_garretorImage, Vm.LogoUrl);
            }
        }


        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _save.Click += SaveOnClick;
            Vm.PasswordStrengthChanged += PasswordStrengthChanged;
            _mainFrame.Touch += HideKeyboardOnTouch;
            _backButton.Click += BackButtonOnClick;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);

            _newPassword.Hint = language.NewPassword;
            _repeatPassword.Hint = language.RepeatPassword;
            _save.Text = language.Save;
            ActionbarTitle = language.ChangePassword;
        }

        protected override void ConfigureBindings()
        {
            base.ConfigureBindings();

            // Two-way, so typing updates the view model and view model changes refill the fields.
            this.Bind(() => Vm.NewPassword, () => _newPassword.Text, BindingMode.TwoWay);
            this.Bind(() => Vm.ConfirmPassword, () => _repeatPassword.Text, BindingMode.TwoWay);
        }

        private void BackButtonOnClick(object sender, EventArgs eventArgs)
        {
            Finish();
        }

        private void SaveOnClick(object sender, EventArgs eventArgs)
        {
            ShowProgressDialog();

            // The request runs on a pool thread rather than on the UI thread.
            Task.Run(
                async () =>
                {
                    var response = await Vm.ChangePassword();

                    // Both flags must hold: a successful call whose result is false leaves the
                    // screen open for another try, and the dialog is hidden in every case.
                    if (response.IsSuccess && response.Result)
                    {
                        Finish();
                    }

                    HideProgressDialog();
                }
            );
        }

        private void PasswordStrengthChanged(string strength, int r, int g, int b)
        {
            // The event may arrive on any thread, so the view updates are posted to the UI thread;
            // each of r, g and b is a 0–255 component, e.g. (0, 128, 0) gives green.
            RunOnUiThread(() =>
            {
                _passwordStrength.Text = strength;
                _passwordStrength.SetTextColor(new Android.Graphics.Color(r, g, b));
            });
        }
    }
}
