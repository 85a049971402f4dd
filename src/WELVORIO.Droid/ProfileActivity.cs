/*
 * Shows and edits a profile record held in Vm.PageData: name, street, house number, postal code,
 * town, country, phone, email and language code. On a fresh start the record is loaded through the
 * view model; after a recreation it is restored from the bundle as JSON before base.OnCreate runs.
 * Country, town and language are chosen in child activities started for a result, and
 * OnActivityResult copies their JSON or plain-string replies back into PageData. Save runs the
 * view model's save off the UI thread and closes the screen only on a successful, true result.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.Infrastructure.Utilities;
using WELVORIO.Droid.UI;
using WELVORIO.Languages;
using WELVORIO.Models;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "Profile")]
    public class ProfileActivity : BaseWithBottomTabActivity
    {
        /// <summary>
        /// Country and town are picker fields: tapping them opens a child activity instead of
        /// accepting typed input, and both show a down-arrow icon.
        /// </summary>
        private UICustomEditText _country;
        private UICustomEditText _townSelection;
        
        private RelativeLayout _changePasswordLayout;
        private RelativeLayout _selectLanguageLayout;
        
        private TextView _firstNameLabel;
        private TextView _streetLabel;
        private TextView _houseNumberLabel;
        private TextView _postalCodeLabel;
        private TextView _townLabel;
        private TextView _countryLabel;
        private TextView _phoneNumberLabel;
        private TextView _emailIdLabel;

        private TextView _selectLanguage;
        private TextView _changePassword;
        
        private EditText _firstName;
        private EditText _street;
        private EditText _houseNumber;
        private EditText _postalCode;
        private EditText _phoneNumber;
        private EditText _emailId;
        
        private Button _save;

        private RelativeLayout _mainFrame;

        protected override int LayoutId => Resource.Layout.Profile_layout;

        /// <summary>
        /// Injected by Ninject; OnCreate reads Vm.PageData before calling base.OnCreate, so the
        /// injected instance must already be in place at that point.
        /// </summary>
        [Inject]
        public ProfileView Vm { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Restoring before base.OnCreate puts the saved record in place before the base setup
            // runs, so a rotated screen shows the user's unsaved edits.
            if (savedInstanceState != null)
            {
                Vm.PageData = JsonHelper.JsonDeserialize<ProfileViewModel>(savedInstanceState.GetString("PageData"));
            }

            base.OnCreate(savedInstanceState);

            // Only a fresh start loads from the view model; after a recreation the restored
            // PageData is kept and no reload overwrites it.
            if (savedInstanceState == null)
            {
                LoadPageData();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Written under the same "PageData" key that OnCreate reads, so the whole model
            // round-trips as one JSON string.
            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.PageData));
        }

        protected override void InitializeUI()
        {
            base.InitializeUI();

            _country = FindViewById<UICustomEditText>(Resource.Id.Profile_et_Country);
            _country.SetEnabled(false);
            _townSelection = FindViewById<UICustomEditText>(Resource.Id.Profile_et_Town);
            _townSelection.SetRighticon(Resource.Drawable.arrow_down_black);
            _townSelection.SetEnabled(false);

            _country.SetRighticon(Resource.Drawable.arrow_down_black);

            _selectLanguageLayout = FindViewById<RelativeLayout>(Resource.Id.Profile_selectLanguage);
            _changePasswordLayout = FindViewById<RelativeLayout>(Resource.Id.Profile_changePassword);

            // ProfileLayout comes from the base activity and is hidden on this screen.
            ProfileLayout.Visibility = ViewStates.Gone;

            _firstNameLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_Name);
            _streetLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_Street);
            _houseNumberLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_HouseNumber);
            _postalCodeLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_PostalCode);
            _townLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_Town);
            _countryLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_Country);
            _phoneNumberLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_Phone);
            _emailIdLabel = FindViewById<TextView>(Resource.Id.Profile_tv_Label_Mail);

            _selectLanguage = FindViewById<TextView>(Resource.Id.Profile_tv_SelectingLanguage);
            _changePassword = FindViewById<TextView>(Resource.Id.Profile_tv_ChangePassword);

            _save = FindViewById<Button>(Resource.Id.Profile_btn_Save);

            _firstName = FindViewById<EditText>(Resource.Id.Profile_et_Name);
            _street = FindViewById<EditText>(Resource.Id.Profile_et_Street);
            _houseNumber = FindViewById<EditText>(Resource.Id.Profile_et_HouseNumber);
            _postalCode = FindViewById<EditText>(Resource.Id.Profile_et_PostalCode);
            _phoneNumber = FindViewById<EditText>(Resource.Id.Profile_et_Phone);
            _emailId = FindViewById<EditText>(Resource.Id.Profile_et_Mail);


            _country.SetEnabled(true);
            _townSelection.SetEnabled(true);

            _mainFrame = FindViewById<RelativeLayout>(Resource.Id.mainFrame);
        }

        protected override void InitializeEvents()
        {
            _selectLanguageLayout.Click += SelectLanguageOnClick;
            _changePasswordLayout.Click += ChangePasswordOnClick;
            _country.FieldClicked += CountryOnFieldClicked;
            _townSelection.FieldClicked += TownSelectionOnFieldClicked;
            _save.Click += SaveOnClick;
            _mainFrame.Touch += HideKeyboardOnTouch;

            // These handlers copy the picker text into PageData on every change, in addition to
            // the Country and Town bindings set up in ConfigureBindings.
            _country.TextChanged += 
                (object sender, Android.Text.TextChangedEventArgs args) =>
                {
                    Vm.PageData.Country = _country.Text;
                };

            _townSelection.TextChanged +=
                (object sender, Android.Text.TextChangedEventArgs args) =>
                {
                    Vm.PageData.Town = _townSelection.Text;
                };

            base.InitializeEvents();
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);

            _firstNameLabel.Text = language.Name;
            _streetLabel.Text = language.Street;
            _houseNumberLabel.Text = language.HouseNumber;
            _postalCodeLabel.Text = language.PostalCode;
            _townLabel.Text = language.Town;
            _countryLabel.Text = language.Country;
            _phoneNumberLabel.Text = language.PhoneNumber;
            _emailIdLabel.Text = language.EmailId;

            _selectLanguage.Text = language.SelectionOfLanguage;
            _changePassword.Text = language.ChangePassword;

            _save.Text = language.Save;

            ActionbarTitle = language.Profile;
        }

        protected override void ConfigureBindings()
        {
            base.ConfigureBindings();

            // Each Bind pairs a PageData property with a field's Text, so the fields show the
            // loaded or restored record and edits reach the model that Save sends.
            this.Bind(() => Vm.PageData.Name, () => _firstName.Text);
            this.Bind(() => Vm.PageData.Street, () => _street.Text);
            this.Bind(() => Vm.PageData.HouseNr, () => _houseNumber.Text);
            this.Bind(() => Vm.PageData.PostCd, () => _postalCode.Text);
            this.Bind(() => Vm.PageData.Phone, () => _phoneNumber.Text);
            this.Bind(() => Vm.PageData.Email, () => _emailId.Text);
            this.Bind(() => Vm.PageData.Country, () => _country.Text);
            this.Bind(() => Vm.PageData.Town, () => _townSelection.Text);
        }

        private void CountryOnFieldClicked(object sender, EventArgs eventArgs)
        {
            StartActivityForResult(typeof(CountryActivity), (int)IntentEnum.Country);
        }

        private void TownSelectionOnFieldClicked(object sender, EventArgs eventArgs)
        {
            // TownActivity receives the current country code and postal code as extras under these
            // two keys.
            Intent intent = new Intent(this, typeof(TownActivity));

            // Passing Data to Next Activity
            intent.PutExtra("CountryCode", Vm.PageData.CntryCd);
            intent.PutExtra("PostCode", Vm.PageData.PostCd);

            //Start the Next Activity
            StartActivityForResult(intent, (int)IntentEnum.Town);
        }

        private void SelectLanguageOnClick(object sender, EventArgs eventArgs)
        {
            // Started for a result so the chosen language code comes back through OnActivityResult
            // under the SelectLanguage request code.
            StartActivityForResult(typeof(SelectLanguageActivity), (int)IntentEnum.SelectLanguage);
        }

        private void ChangePasswordOnClick(object sender, EventArgs eventArgs)
        {
            // Started without a result; nothing in PageData changes when it returns.
            StartActivity(typeof(ChangePasswordActivity));
        }

        /// <summary>
        /// The progress dialog covers the whole asynchronous load and is hidden once
        /// Vm.LoadPageData completes.
        /// </summary>
        async void LoadPageData()
        {
            ShowProgressDialog();

            await Vm.LoadPageData();

            HideProgressDialog();
        }

        /// <summary>
        /// The save runs on a thread-pool task; when result.IsSuccess and result.Result are both
        /// true the activity finishes, otherwise the dialog is hidden and the form stays open with
        /// its current values.
        /// </summary>
        private void SaveOnClick(object sender, EventArgs eventArgs)
        {
            ShowProgressDialog();

            System.Threading.Tasks.Task.Run(async () =>
            {
                var result = await Vm.Save();
                if (result.IsSuccess && result.Result)
                {
                    Finish();
                }

                HideProgressDialog();
            });
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A cancelled child activity returns a result other than Ok, so PageData stays as it
            // was.
            if (resultCode != Result.Ok)
            {
                return;
            }

            switch (requestCode)
            {
                // The country picker returns a CountryResource as JSON under "ResultIntent"; only
                // the country code and its description are replaced.
                case (int)IntentEnum.Country:

                    // Retrieving the result
                    CountryResource country = JsonHelper.JsonDeserialize<CountryResource>(data.GetStringExtra("ResultIntent"));

                    Vm.PageData.CntryCd = country.CntryCd;
                    Vm.PageData.Country = country.Descr;

                    break;

                // A town reply also carries its country and postal code, so choosing a town
                // overwrites Town, CntryCd, Country and PostCd together and keeps the four fields
                // in step.
                case (int)IntentEnum.Town:

                    // Retrieving the result
                    TownResource town = JsonHelper.JsonDeserialize<TownResource>(data.GetStringExtra("ResultIntent"));

                    Vm.PageData.Town = town.Town;
                    Vm.PageData.CntryCd = town.CntryCd;
                    Vm.PageData.Country = town.CntryCdText;
                    Vm.PageData.PostCd = town.PostCd;

                    break;

                // The language picker returns a plain code string rather than JSON.
                case (int)IntentEnum.SelectLanguage:

                    string resultData = data.GetStringExtra("ResultIntent");

                    // An empty or missing code is ignored; otherwise the code is stored and saved
                    // right away, while the profile screen stays open.
                    if (!string.IsNullOrEmpty(resultData))
                    {
                        Vm.PageData.LanCd = resultData;
                        Vm.Save();
                    }

                    break;
            }
        }
    }
}
