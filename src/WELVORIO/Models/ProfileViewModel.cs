/*
 * Holds a user's profile (name, address and contact details) as a view model. The editable fields
 * raise change notifications, while the identifying keys and the sequence number are plain
 * properties.
 */
using GalaSoft.MvvmLight;

namespace WELVORIO.Models
{
    public class ProfileViewModel : ViewModelBase
    {
        private string _name;
        private string _nameExtra;
        private string _street;
        private string _streetExtra;
        private string _houseNr;
        private string _postCd;
        private string _town;
        private string _cntryCd;
        private string _country;
        private string _phone;
        private string _email;

        /// <summary>
        /// RecordId, CoCd, UsrCd and LanCd are plain auto-properties: changing them raises no
        /// PropertyChanged, so bound views will not refresh.
        /// </summary>
        public int RecordId { get;  set; }
        public string CoCd { get; set; }
        public string UsrCd { get; set; }
        public string LanCd { get; set; }
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                // Set raises PropertyChanged for Name only when the value actually changes, and
                // each address and contact setter below follows the same pattern.
                this.Set(ref this._name, value);
            }
        }

        public string NameExtra
        {
            get
            {
                return this._nameExtra;
            }

            set
            {
                this.Set(ref this._nameExtra, value);
            }
        }

        public string Street
        {
            get
            {
                return this._street;
            }

            set
            {
                this.Set(ref this._street, value);
            }
        }

        public string StreetExtra
        {
            get
            {
                return this._streetExtra;
            }

            set
            {
                this.Set(ref this._streetExtra, value);
            }
        }

        /// <summary>
        /// HouseNr is stored as text apart from Street; it is neither parsed nor validated.
        /// </summary>
        public string HouseNr
        {
            get
            {
                return this._houseNr;
            }

            set
            {
                this.Set(ref this._houseNr, value);
            }
        }

        public string PostCd
        {
            get
            {
                return this._postCd;
            }

            set
            {
                this.Set(ref this._postCd, value);
            }
        }

        public string Town
        {
            get
            {
                return this._town;
            }

            set
            {
                this.Set(ref this._town, value);
            }
        }

        /// <summary>
        /// CntryCd and Country are set independently; nothing here derives one from the other or
        /// keeps them consistent.
        /// </summary>
        public string CntryCd
        {
            get
            {
                return this._cntryCd;
            }

            set
            {
                this.Set(ref this._cntryCd, value);
            }
        }

        public string Country
        {
            get
            {
                return this._country;
            }

            set
            {
                this.Set(ref this._country, value);
            }
        }

        public string Phone
        {
            get
            {
                return this._phone;
            }

            set
            {
                this.Set(ref this._phone, value);
            }
        }

        /// <summary>
        /// Email and Phone are stored exactly as given, with no format checks.
        /// </summary>
        public string Email
        {
            get
            {
                return this._email;
            }

            set
            {
                this.Set(ref this._email, value);
            }
        }

        /// <summary>
        /// ModificationSeqNr is a plain decimal property with no change notification, and this
        /// class never reads or changes it itself.
        /// </summary>
        public decimal ModificationSeqNr { get; set; }
    }
}
