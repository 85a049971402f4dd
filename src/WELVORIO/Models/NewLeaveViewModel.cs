/*
 * Holds the fields of a new leave request as bindable properties that raise change notifications
 * for the UI.
 */
using GalaSoft.MvvmLight;

namespace WELVORIO.Models
{
    /// <summary>
    /// Dates, times and the leave type are kept as plain strings; nothing here parses or validates
    /// them, or checks that the start comes before the end.
    /// </summary>
    public class NewLeaveViewModel : ViewModelBase
    {
        private string _fromDate;
        private string _toDate;
        private string _leaveType;
        private string _leaveTypeCode;
        private string _fromTime;
        private string _toTime;
        private string _reason;

        public string FromDate
        {
            get
            {
                return this._fromDate;
            }

            set
            {
                // MVVM Light's Set stores the value and raises PropertyChanged for FromDate only
                // when the new value differs from the old one; every setter below works the same
                // way.
                this.Set(ref this._fromDate, value);
            }
        }

        public string ToDate
        {
            get
            {
                return this._toDate;
            }

            set
            {
                this.Set(ref this._toDate, value);
            }
        }

        public string LeaveType
        {
            get
            {
                return this._leaveType;
            }

            set
            {
                this.Set(ref this._leaveType, value);
            }
        }

        /// <summary>
        /// LeaveTypeCode is set separately from LeaveType, and this class does not keep the two in
        /// step.
        /// </summary>
        public string LeaveTypeCode
        {
            get
            {
                return this._leaveTypeCode;
            }

            set
            {
                this.Set(ref this._leaveTypeCode, value);
            }
        }

        public string FromTime
        {
            get
            {
                return this._fromTime;
            }

            set
            {
                this.Set(ref this._fromTime, value);
            }
        }

        public string ToTime
        {
            get
            {
                return this._toTime;
            }

            set
            {
                this.Set(ref this._toTime, value);
            }
        }

        public string Reason
        {
            get
            {
                return this._reason;
            }

            set
            {
                this.Set(ref this._reason, value);
            }
        }
    }
}
