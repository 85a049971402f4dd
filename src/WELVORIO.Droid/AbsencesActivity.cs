/*
 * Lists the user's absences and vacations for one year from the injected AbsencesView. It also has
 * a search box and a filter popup bound to the view model, plus buttons that open leave info or a
 * new leave request. The popup offers six checkboxes labelled with the current year and the five
 * before it. Picking one unchecks the others, and Apply copies the chosen year into Vm.FilterYear
 * and reloads. Loads and deletes run behind the base progress overlay, and Vm.NotifyChanged
 * refreshes the adapter. The filter year and the full leave list survive recreation in the bundle,
 * so only a fresh start fetches from the server.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.Adapters;
using WELVORIO.Droid.UI;
using WELVORIO.Droid.Infrastructure.Utilities;
using WELVORIO.Languages;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "Absences/Vacations")]
    public class AbsencesActivity : BaseWithBottomTabActivity
    {
        private ListView _absenceList;
        private AbsencesListAdapter _adapter;
        private ImageView _leaveInfoButton, _applyLeaveButton, _closePopup;
        private EditText _search;
        /// <summary>
        /// The six year options, oldest first; SetYearCheckbox leaves at most one of them checked.
        /// </summary>
        private FilterCheckbox _checkBox1, _checkBox2, _checkBox3, _checkBox4, _checkBox5, _checkBox6;
        private Button _applyFilter;
        /// <summary>
        /// Holds the checkboxes; tapping _filterLayout opens it, and _closePopup or a successful
        /// Apply closes it.
        /// </summary>
        private RelativeLayout _filterPopup;
        private LinearLayout _filterLayout;
        private TextView _filterText, _applyFilterLabel;
        private RelativeLayout _mainFrame;

        [Inject]
        public AbsencesView Vm { get; set; }
        protected override int LayoutId => Resource.Layout.absencesactivity;
        protected override void InitializeUI()
        {
            base.InitializeUI();
            _absenceList = FindViewById<ListView>(Resource.Id.absenseListView);
            _leaveInfoButton = FindViewById<ImageView>(Resource.Id.leaveInfoButton);
            _applyLeaveButton = FindViewById<ImageView>(Resource.Id.applyLeaveButton);
            _search = FindViewById<EditText>(Resource.Id.search);

            // The adapter shows Vm.Leaves, while OnSaveInstanceState stores Vm.AllLeaves and
            // OnCreate hands it back through SetLeaves.
            _adapter = new AbsencesListAdapter(this, Vm.Leaves);
            _absenceList.Adapter = _adapter;
            // Hides the Absences tab in the bottom bar, since this screen is the absences screen.
            AbsencesLayout.Visibility = ViewStates.Gone;

            _checkBox1 = FindViewById<FilterCheckbox>(Resource.Id.checkBox1);
            _checkBox2 = FindViewById<FilterCheckbox>(Resource.Id.checkBox2);
            _checkBox3 = FindViewById<FilterCheckbox>(Resource.Id.checkBox3);
            _checkBox4 = FindViewById<FilterCheckbox>(Resource.Id.checkBox4);
            _checkBox5 = FindViewById<FilterCheckbox>(Resource.Id.checkBox5);
            _checkBox6 = FindViewById<FilterCheckbox>(Resource.Id.checkBox6);

            // With current year Y the boxes read Y-5, Y-4, Y-3, Y-2, Y-1 and Y. These texts are
            // later compared as strings and parsed back into the filter year.
            _checkBox1.Text = (DateTime.Now.Year - 5).ToString();
            _checkBox2.Text = (DateTime.Now.Year - 4).ToString();
            _checkBox3.Text = (DateTime.Now.Year - 3).ToString();
            _checkBox4.Text = (DateTime.Now.Year - 2).ToString();
            _checkBox5.Text = (DateTime.Now.Year - 1).ToString();
            _checkBox6.Text = DateTime.Now.Year.ToString();

            _applyFilter = FindViewById<Button>(Resource.Id.applyFilterButton);
            _closePopup = FindViewById<ImageView>(Resource.Id.closePopup);
            _filterPopup = FindViewById<RelativeLayout>(Resource.Id.filterPopup);
            _filterLayout = FindViewById<LinearLayout>(Resource.Id.filterLayout);
            _filterText = FindViewById<TextView>(Resource.Id.filterText);
            _applyFilterLabel = FindViewById<TextView>(Resource.Id.applyFilterLabel);
            _mainFrame = FindViewById<RelativeLayout>(Resource.Id.mainFrame);
            // Checks the box whose text matches Vm.FilterYear. If that year lies outside the
            // six-year window, no box is checked.
            SetYearCheckbox(Vm.FilterYear.ToString());
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _leaveInfoButton.Click += LeaveInfoButtonOnClick;
            _applyLeaveButton.Click += ApplyLeaveButtonOnClick;
            // Assigned with = rather than +=, so it replaces any handler already held by the
            // adapter's DeleteItem.
            _adapter.DeleteItem = DeleteItem;
            Vm.NotifyChanged += VmOnNotifyChanged;
            // All six boxes share one handler, which reads the year from whichever box raised the
            // event.
            _checkBox1.FieldClicked += CheckBoxOnFieldClicked;
            _checkBox2.FieldClicked += CheckBoxOnFieldClicked;
            _checkBox3.FieldClicked += CheckBoxOnFieldClicked;
            _checkBox4.FieldClicked += CheckBoxOnFieldClicked;
            _checkBox5.FieldClicked += CheckBoxOnFieldClicked;
            _checkBox6.FieldClicked += CheckBoxOnFieldClicked;
            _applyFilter.Click += ApplyFilterOnClick;
            _closePopup.Click += ClosePopupOnClick;
            _filterLayout.Click += FilterLayoutOnClick;
            // Touching the main frame dismisses the soft keyboard.
            _mainFrame.Touch += HideKeyboardOnTouch;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            _search.Hint = language.Search;
            ActionbarTitle = language.Absences;
            _applyFilterLabel.Text = language.ApplyFilter;
            _applyFilter.Text = language.ApplyFilter;
        }

        protected override void ConfigureBindings()
        {
            base.ConfigureBindings();
            // Ties _filterText to Vm.FilterYear and the search box to Vm.SearchText. The base
            // OnCreate sets these bindings after InitializeUI, so the views already exist.
            this.Bind(() => Vm.FilterYear, () => _filterText.Text);
            this.Bind(() => Vm.SearchText, () => _search.Text);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // Restored before base.OnCreate so InitializeUI's SetYearCheckbox and the adapter
                // see the saved year and leaves.
                Vm.FilterYear = savedInstanceState.GetInt("FilterYear");
                Vm.SetLeaves(JsonHelper.JsonDeserialize<List<GetUserLeavesResource>>(savedInstanceState.GetString("PageData")));
            }
            base.OnCreate(savedInstanceState);

            if (savedInstanceState == null)
            {
                LoadLeaves();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("FilterYear", Vm.FilterYear);
            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.AllLeaves));
        }

        private void FilterLayoutOnClick(object sender, EventArgs eventArgs)
        {
            _filterPopup.Visibility = ViewStates.Visible;
        }

        private void ClosePopupOnClick(object sender, EventArgs eventArgs)
        {
            _filterPopup.Visibility = ViewStates.Gone;
        }

        private void ApplyFilterOnClick(object sender, EventArgs eventArgs)
        {
            FilterCheckbox checkCheckbox = null;
            // Scans oldest to newest and takes the first checked box; after SetYearCheckbox there
            // is at most one.
            if (_checkBox1.IsCheck)
                checkCheckbox = _checkBox1;
            else if (_checkBox2.IsCheck)
                checkCheckbox = _checkBox2;
            else if (_checkBox3.IsCheck)
                checkCheckbox = _checkBox3;
            else if (_checkBox4.IsCheck)
                checkCheckbox = _checkBox4;
            else if (_checkBox5.IsCheck)
                checkCheckbox = _checkBox5;
            else if (_checkBox6.IsCheck)
                checkCheckbox = _checkBox6;

            // With nothing checked, Apply does nothing and the popup stays open.
            if (checkCheckbox != null)
            {
                // Parses the year back from the box text set in InitializeUI, then reloads with it
                // and closes the popup.
                Vm.FilterYear = int.Parse(checkCheckbox.Text);
                LoadLeaves();
                _filterPopup.Visibility = ViewStates.Gone;
            }
        }

        private void CheckBoxOnFieldClicked(object sender, EventArgs eventArgs)
        {
            var checkbox = (FilterCheckbox) sender;
            SetYearCheckbox(checkbox.Text);
        }

        /// <summary>
        /// Works like a radio group. For example, a click on the box showing Y-2 leaves only
        /// _checkBox4 checked. A text that matches no box unchecks all six.
        /// </summary>
        private void SetYearCheckbox(string yearText)
        {
            _checkBox1.IsCheck = _checkBox1.Text == yearText;
            _checkBox2.IsCheck = _checkBox2.Text == yearText;
            _checkBox3.IsCheck = _checkBox3.Text == yearText;
            _checkBox4.IsCheck = _checkBox4.Text == yearText;
            _checkBox5.IsCheck = _checkBox5.Text == yearText;
            _checkBox6.IsCheck = _checkBox6.Text == yearText;
        }

        private void VmOnNotifyChanged()
        {
            // Refreshes the adapter on the UI thread and hides any overlay left up by LoadLeaves
            // or DeleteItem.
            RunOnUiThread(() =>
            {
                _adapter.NotifyDataSetChanged();
                HideProgressDialog();
            });
        }

        private void ApplyLeaveButtonOnClick(object sender, EventArgs eventArgs)
        {
            // Request code 7 is the one OnActivityResult checks for.
            StartActivityForResult(typeof(NewLeaveActivity), Infrastructure.RequestCode.LeaveAppyRequestCode);
        }

        private void LeaveInfoButtonOnClick(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(LeaveInfoActivity));
            // The leave info screen receives the currently selected filter year.
            intent.PutExtra("FilterYear", Vm.FilterYear);
            StartActivity(intent);
        }
        
        /// <summary>
        /// async void, started without awaiting; the overlay covers the whole Vm.LoadLeaves call.
        /// </summary>
        private async void LoadLeaves()
        {
            ShowProgressDialog();
            await Vm.LoadLeaves();
            HideProgressDialog();
        }

        private async void DeleteItem(object sender, EventArgs eventArgs)
        {
            // As with the news adapter, the sender is the row position.
            var position = (int) sender;
            ShowProgressDialog();
            await Vm.DeleteItem(position);
            HideProgressDialog();
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Reloads only when the new-leave screen returns Ok for code 7; cancelling it leaves
            // the list as it was.
            if (resultCode == Result.Ok && requestCode == Infrastructure.RequestCode.LeaveAppyRequestCode)
            {
                LoadLeaves();
            }
        }
    }
}
