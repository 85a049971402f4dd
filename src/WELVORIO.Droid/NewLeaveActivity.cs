/*
 * Runs a leave request form: from and to dates and times, a leave type picked in
 * SelectLeaveTypeActivity, a reason and attached documents from the camera or gallery. Field
 * values live in Vm.PageData through bindings. SetDataInViewModel also copies the date and time
 * texts back before state is saved or the request is sent. Attachments are kept both in
 * Vm.Documents and as DocumentCell views in _documentList, and AddDocumentInList and
 * RemoveDocumentFromList change the two together. Camera, gallery and leave type choices leave
 * through StartActivityForResult and come back to OnActivityResult by request code. The form, the
 * documents and the pending photo path are saved as strings and restored in OnCreate before
 * base.OnCreate.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.Infrastructure.Utilities;
using WELVORIO.Droid.UI;
using WELVORIO.Models;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "New leave")]
    public class NewLeaveActivity : BaseWithBottomTabActivity
    {
        protected override int LayoutId => Resource.Layout.NewLeavePage;

        [Inject]
        public NewLeaveView Vm { get; set; }

        private LinearLayout _documentList;
        private LinearLayout _cameraButton;
        private UICustomEditText _fromDate;
        private UICustomEditText _toDate;
        private UICustomEditText _fromTime;
        private UICustomEditText _toTime;
        private UICustomEditText _leaveType;
        private EditText _leaveReason;
        /// <summary>
        /// Folder for camera photos, set from Vm.DocumentFolder each time a picture is taken.
        /// </summary>
        private Java.IO.File _dir;
        /// <summary>
        /// Target file of the last camera request; OnActivityResult reads its path when the camera
        /// returns, so it is also saved across recreation.
        /// </summary>
        private Java.IO.File _file;
        private TextView _fromDateLabel;
        private TextView _toDateLabel;
        private TextView _fromTimeLabel;
        private TextView _toTimeLabel;
        private TextView _leaveTypeLabel;
        private TextView _leaveReasonLabel;
        private TextView _attachDocumentLabel;
        private Button _applyButton;
        private RelativeLayout _mainFrame;
        /// <summary>
        /// Counts photos added in this instance only; it is not saved, so it starts again at zero
        /// after recreation.
        /// </summary>
        private int _imageCount;

        protected override void InitializeUI()
        {
            base.InitializeUI();

            _documentList = FindViewById<LinearLayout>(Resource.Id.documentList);
            _fromDate = FindViewById<UICustomEditText>(Resource.Id.fromDate);
            _fromDate.SetRighticon(Resource.Mipmap.calendar);
            // The date, time and type fields are disabled here; dates and times get pickers in
            // InitializeEvents and the type field opens SelectLeaveTypeActivity through
            // FieldClicked.
            _fromDate.SetEnabled(false);
            _toDate = FindViewById<UICustomEditText>(Resource.Id.toDate);
            _toDate.SetRighticon(Resource.Mipmap.calendar);
            _toDate.SetEnabled(false);
            _leaveType = FindViewById<UICustomEditText>(Resource.Id.type);
            _leaveType.SetRighticon(Resource.Mipmap.arrow_right);
            _leaveType.SetEnabled(false);
            _fromTime = FindViewById<UICustomEditText>(Resource.Id.fromTime);
            _fromTime.SetRighticon(Resource.Mipmap.time);
            _fromTime.SetEnabled(false);
            _toTime = FindViewById<UICustomEditText>(Resource.Id.toTime);
            _toTime.SetRighticon(Resource.Mipmap.time);
            _toTime.SetEnabled(false);
            _cameraButton = FindViewById<LinearLayout>(Resource.Id.cameraButton);
            _leaveReason = FindViewById<EditText>(Resource.Id.reason);

            AbsencesLayout.Visibility = Android.Views.ViewStates.Gone;

            _fromDateLabel = FindViewById<TextView>(Resource.Id.fromDateLabel);
            _toDateLabel = FindViewById<TextView>(Resource.Id.toDateLabel);
            _leaveTypeLabel = FindViewById<TextView>(Resource.Id.typeLabel);
            _fromTimeLabel = FindViewById<TextView>(Resource.Id.fromTimeLabel);
            _toTimeLabel = FindViewById<TextView>(Resource.Id.toTimeLabel);
            _leaveReasonLabel = FindViewById<TextView>(Resource.Id.reasonLabel);
            _attachDocumentLabel = FindViewById<TextView>(Resource.Id.attachDocumentLabel);
            _applyButton = FindViewById<Button>(Resource.Id.applyButton);
            _mainFrame = FindViewById<RelativeLayout>(Resource.Id.mainFrame);

            // Rebuilds cells for documents already in Vm.Documents, such as those restored in
            // OnCreate; AddDocument is used rather than AddDocumentInList so they are not added to
            // the list a second time.
            foreach (var d in Vm.Documents)
            {
                AddDocument(d);
            }
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _cameraButton.Click += OpenAttachmentClick;
            _applyButton.Click += ApplyButtonOnClick;
            _leaveType.FieldClicked += LeaveTypeOnFieldClicked;
            _mainFrame.Touch += HideKeyboardOnTouch;

            ComponantHelper.InitializeDatePicker(this, _fromDate, false);
            ComponantHelper.InitializeDatePicker(this, _toDate, false);
            ComponantHelper.InitializeTimePicker(this, _fromTime);
            ComponantHelper.InitializeTimePicker(this, _toTime);
        }

        private void OpenAttachmentClick(object sender, EventArgs eventArgs)
        {
            // Menu order matters to the handler below: index 0 is camera, 1 is gallery, and 2
            // (cancel) matches neither branch, so it only closes the dialog.
            var menuList = new[]
            {
                CommonDI.Language.Camera,
                CommonDI.Language.ChooseFromGallery,
                CommonDI.Language.Cancel
            };

            using (var builder = new AlertDialog.Builder(this))
            {
                builder.SetTitle(CommonDI.Language.TakeImage);

                builder.SetItems(
                    menuList,
                    (d, args) =>
                    {
                        var which = args.Which;

                        if (which == 0)
                        {
                            //camera
                            CameraButtonOnClick();
                        }
                        else if (which == 1)
                        {
                            //Gallery
                            var imageIntent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                            imageIntent.SetType("image/*");
                            // The chosen image returns to OnActivityResult under
                            // SelectFileRequestCode and is handled by AddFilefromFileChooser.
                            StartActivityForResult(Intent.CreateChooser(imageIntent, CommonDI.Language.TakeImage), Infrastructure.RequestCode.SelectFileRequestCode);
                        }
                    });
                builder.Show();
            }
        }

        protected override void SetLanguageLabel(Languages.ILanguage language)
        {
            base.SetLanguageLabel(language);

            _fromDateLabel.Text = language.FromDate;
            _toDateLabel.Text = language.ToDate;
            _leaveTypeLabel.Text = language.Type;
            _fromTimeLabel.Text = language.FromTime;
            _toTimeLabel.Text = language.ToTime;
            _leaveReasonLabel.Text = language.LeaveReason;
            _attachDocumentLabel.Text = language.AttachDocuments;
            _applyButton.Text = language.Apply;
            ActionbarTitle = language.New;
        }

        protected override void ConfigureBindings()
        {
            base.ConfigureBindings();

            // Links each PageData property with the matching field text; reason is the only one
            // the user types freely.
            this.Bind(() => Vm.PageData.FromDate, () => _fromDate.Text);
            this.Bind(() => Vm.PageData.ToDate, () => _toDate.Text);
            this.Bind(() => Vm.PageData.LeaveType, () => _leaveType.Text);
            this.Bind(() => Vm.PageData.FromTime, () => _fromTime.Text);
            this.Bind(() => Vm.PageData.ToTime, () => _toTime.Text);
            this.Bind(() => Vm.PageData.Reason, () => _leaveReason.Text);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // Keys "PageData", "Documents" and "File" must match those written in OnSaveInstanceState.
                Vm.PageData = JsonHelper.JsonDeserialize<NewLeaveViewModel>(savedInstanceState.GetString("PageData"));
                Vm.Documents =
                    JsonHelper.JsonDeserialize<List<DocumentViewModel>>(savedInstanceState.GetString("Documents"));
                // The camera may answer this new instance, so the photo's path is kept too.
                var file = savedInstanceState.GetString("File");
                _file = file == null ? null : new Java.IO.File(file);
            }

            base.OnCreate(savedInstanceState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Copies the four date and time texts into PageData before PageData is serialized
            // below.
            SetDataInViewModel();

            base.OnSaveInstanceState(outState);

            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.PageData));
            outState.PutString("Documents", JsonHelper.JsonSerializer(Vm.Documents));
            // A null _file writes null, which OnCreate turns back into a null _file.
            outState.PutString("File", _file?.AbsolutePath);
        }

        private void LeaveTypeOnFieldClicked(object sender, EventArgs eventArgs)
        {
            // The chosen type comes back to OnActivityResult under SelectLeaveTypeRequestCode.
            StartActivityForResult(typeof(SelectLeaveTypeActivity), Infrastructure.RequestCode.SelectLeaveTypeRequestCode);
        }

        private async void ApplyButtonOnClick(object sender, EventArgs eventArgs)
        {
            ShowProgressDialog();

            // Runs before ApplyForLeave so the request carries the current date and time texts.
            SetDataInViewModel();
            var response = await Vm.ApplyForLeave();

            HideProgressDialog();

            // The page closes with Result.Ok only when the call succeeded and returned true;
            // otherwise it stays open with the entered data intact.
            if (response.IsSuccess && response.Result)
            {
                SetResult(Result.Ok);

                Finish();
            }
        }

        private void SetDataInViewModel()
        {
            Vm.PageData.FromDate = _fromDate.Text;
            Vm.PageData.ToDate = _toDate.Text;
            Vm.PageData.FromTime = _fromTime.Text;
            Vm.PageData.ToTime = _toTime.Text;
        }

        private void AddDocument(DocumentViewModel document)
        {
            // Each cell removes its own document and view when its button is clicked. Clicking its
            // text opens ViewSingleDocumentActivity with the document path sent as "ImageBase",
            // taken from the sender cast to DocumentViewModel.
            var cell = new DocumentCell(this, document);

            cell.ButtonClicked += (sender, args) => { RemoveDocumentFromList(document, cell); };

            cell.EditTextClick += (sender, args) =>
            {
                var model = (DocumentViewModel)sender;

                var intent = new Intent(this, typeof(ViewSingleDocumentActivity));
                intent.PutExtra("ImageBase", model.DocumentPath);
                StartActivity(intent);
            };

            _documentList.AddView(cell, new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent));
        }

        private void CameraButtonOnClick()
        {
            // Without the camera permission, TryGetCameraPermission is called; a later grant
            // arrives in OnRequestPermissionsResult, which calls TakePicture.
            if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.Camera) ==
                (int)Android.Content.PM.Permission.Granted)
            {
                TakePicture();
            }
            else
            {
                TryGetCameraPermission();
            }
        }

        public void TakePicture()
        {
            // If no installed app handles ActionImageCapture, nothing happens and no message is
            // shown.
            if (IsThereAnAppToTakePictures())
            {
                CreateDirectoryForPictures();

                var intent = new Intent(MediaStore.ActionImageCapture);
                // The name joins a fixed prefix with UtcNow.Ticks, so photos taken at different
                // ticks get different files in the document folder.
                _file = new Java.IO.File(_dir, $"{"NorthwindStaff"}_{DateTime.UtcNow.Ticks}.png");
                intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
                StartActivityForResult(intent, Infrastructure.RequestCode.TakePictureRequestCode);
            }
        }

        private bool IsThereAnAppToTakePictures()
        {
            var intent = new Intent(MediaStore.ActionImageCapture);
            IList<Android.Content.PM.ResolveInfo> availableActivities =
                PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
            // True only when at least one activity matches the default category for the capture
            // intent.
            return availableActivities != null && availableActivities.Count > 0;
        }

        private void CreateDirectoryForPictures()
        {
            _dir = new Java.IO.File(Vm.DocumentFolder);
            // Mkdirs also creates any missing parent folders.
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results are ignored for all three request codes.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case Infrastructure.RequestCode.TakePictureRequestCode:
                        // Incremented before naming, so the first photo in this instance gets
                        // suffix 1 and the second gets 2.
                        _imageCount++;
                        // Asks the media scanner to index the new photo so it can show up in
                        // gallery apps.
                        BroadcastImage();

                        AddDocumentInList(new DocumentViewModel()
                        {
                            DocumentName = $"{"Northwind Staff"}_{_imageCount}",
                            DocumentPath = _file.AbsolutePath,
                        });
                        break;
                    case Infrastructure.RequestCode.SelectLeaveTypeRequestCode:
                        // The selection activity returns a GetLeaveTypeResource as JSON under
                        // "ResultIntent"; Descr is what the user sees and LeaveCd is the code kept
                        // alongside it.
                        var result = JsonHelper.JsonDeserialize<GetLeaveTypeResource>(data.GetStringExtra("ResultIntent"));
                        Vm.PageData.LeaveType = result.Descr;
                        Vm.PageData.LeaveTypeCode = result.LeaveCd;
                        break;
                    case Infrastructure.RequestCode.SelectFileRequestCode:
                        AddFilefromFileChooser(data);
                        break;
                }
            }
        }

        private void AddFilefromFileChooser(Intent data)
        {
            var uri = data.Data;
            // Asks the content provider for the MediaStore data column to get a file path for the
            // picked URI.
            var filePathColumn = new[] { MediaStore.MediaColumns.Data };

            var cursor = ContentResolver.Query(uri, filePathColumn, null, null, null);

            string filePath;
            // If the query gives no cursor or no row, the URI's own path is used as the file path.
            if (cursor != null && cursor.MoveToFirst())
            {
                int columnIndex = cursor.GetColumnIndex(filePathColumn[0]);
                filePath = cursor.GetString(columnIndex);
            }
            else
            {
                filePath = data.Data.Path;
            }
            // The null-conditional covers the case where Query returned no cursor.
            cursor?.Close();

            // The name is the last path segment; for example, a path ending in "/scan.jpg" gives
            // "scan.jpg".
            AddDocumentInList(new DocumentViewModel()
            {
                DocumentName = Path.GetFileName(filePath),
                DocumentPath = filePath,
            });
        }

        private void AddDocumentInList(DocumentViewModel document)
        {
            // The list and the views are changed together so saved state matches what is shown.
            Vm.Documents.Add(document);
            AddDocument(document);
        }

        private void RemoveDocumentFromList(DocumentViewModel document, DocumentCell cell)
        {
            Vm.Documents.Remove(document);
            _documentList.RemoveView(cell);
        }

        private void BroadcastImage()
        {
            var mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
            var contentUri = Android.Net.Uri.FromFile(_file);
            mediaScanIntent.SetData(contentUri);
            SendBroadcast(mediaScanIntent);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Only the first grant result is checked; a denial or an empty result array leaves the
            // page unchanged.
            if (requestCode == Infrastructure.RequestCode.CameraPermissionRequestCode && grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                TakePicture();
            }
        }
    }
}
