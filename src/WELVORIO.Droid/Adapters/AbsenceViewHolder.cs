/*
 * Holds the views of one absence row, each found once by resource id in the given view, and fills
 * the fixed caption labels with localized text during construction. The value text views, the
 * delete image, the document label and the swipe layout are public read-only fields, so other code
 * can fill or wire them per item. The other caption labels stay private because only this class
 * sets them.
 */
using Android.Views;
using Android.Widget;
using AndroidSwipeLayout;
using WELVORIO.Utilities;

namespace WELVORIO.Droid.Adapters
{
    public class AbsenceViewHolder
    {
        public readonly ImageView Delete;
        public readonly SwipeLayout SwipeLayout;

        private readonly TextView _typeLabel;
        private readonly TextView _statusLabel;
        private readonly TextView _fromLabel;
        private readonly TextView _toLabel;
        private readonly TextView _durationLabel;
        private readonly TextView _reasonLabel;
        public readonly TextView ViewDocumentLabel;

        public readonly TextView LeaveTypeValue;
        public readonly TextView StatusValue;
        public readonly TextView FromDateValue;
        public readonly TextView ToDateValue;
        public readonly TextView DurationValue;
        public readonly TextView ReasonValue;

        /// <summary>
        /// Supplies the localized words that SetLanguageLabel reads through its Language property.
        /// </summary>
        private readonly CommonDI _commonDI;

        public AbsenceViewHolder(View view, CommonDI commonDI)
        {
            // Must be assigned before SetLanguageLabel runs, because that method reads Language
            // from this field.
            _commonDI = commonDI;

            Delete = view.FindViewById<ImageView>(Resource.Id.itemAbsenceDeleteImageView);

            SwipeLayout = view.FindViewById<SwipeLayout>(Resource.Id.absenceSwipeLayout);

            _typeLabel = view.FindViewById<TextView>(Resource.Id.itemAbsenceTypeLabel);
            _statusLabel = view.FindViewById<TextView>(Resource.Id.itemAbsenceStatusLabel);
            _fromLabel = view.FindViewById<TextView>(Resource.Id.itemAbsenceFromLabel);
            _toLabel = view.FindViewById<TextView>(Resource.Id.itemAbsenceToLabel);
            _durationLabel = view.FindViewById<TextView>(Resource.Id.itemAbsenceDurationLabel);
            _reasonLabel = view.FindViewById<TextView>(Resource.Id.itemAbsenceReasonLabel);
            ViewDocumentLabel = view.FindViewById<TextView>(Resource.Id.itemAbsenceViewDocumentLabel);

            LeaveTypeValue = view.FindViewById<TextView>(Resource.Id.itemAbsenceLeavetypeValue);
            StatusValue = view.FindViewById<TextView>(Resource.Id.itemAbsenceStatusValue);
            FromDateValue = view.FindViewById<TextView>(Resource.Id.itemAbsenceFromValue);
            ToDateValue = view.FindViewById<TextView>(Resource.Id.itemAbsenceToValue);
            DurationValue = view.FindViewById<TextView>(Resource.Id.itemAbsenceDurationValue);
            ReasonValue = view.FindViewById<TextView>(Resource.Id.itemAbsenceReasonValue);

            // Captions do not depend on any item, so they are set once here rather than each time
            // a row is filled.
            SetLanguageLabel();
        }

        private void SetLanguageLabel()
        {
            // Each caption is the localized word followed by " : ", so a Type value of "Type"
            // shows as "Type : ". The document label gets no separator.
            _typeLabel.Text = _commonDI.Language.Type + " : ";
            _statusLabel.Text = _commonDI.Language.Status + " : ";
            _fromLabel.Text = _commonDI.Language.From + " : ";
            _toLabel.Text = _commonDI.Language.To + " : ";
            _durationLabel.Text = _commonDI.Language.Duration + " : ";
            _reasonLabel.Text = _commonDI.Language.Reason + " : ";
            ViewDocumentLabel.Text = _commonDI.Language.ViewDocument;
        }
    }
}
