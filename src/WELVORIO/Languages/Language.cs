/*
 * Holds the user-facing words and messages as settable string properties, fills them in the
 * constructor from the AppWords and Messages enums through the GetEnumDescription extension, and
 * exposes them through ILanguage. Plain words and message templates are stored once. Composite
 * messages such as PleaseEnterPort are computed on every read by putting a stored word into a
 * stored template through GetMessage. Because these composites read the current property values,
 * replacing a word or template through its setter changes every message built from it. Constructor
 * order is irrelevant to them, since nothing is combined until a getter runs.
 */
using WELVORIO.Utilities;
using System;

namespace WELVORIO.Languages
{
    /// <summary>
    /// Consumers reach the text through the properties. Every stored property has a public setter,
    /// so any text set here in the constructor can be overwritten later by other code.
    /// </summary>
    public class Language : ILanguage
    {
        #region AppWords

        /// <summary>
        /// Each word property starts with the description of the AppWords member assigned to it in
        /// the constructor. Most take the member of the same name, but a few are mapped differently
        /// there.
        /// </summary>
        public string User { get; set; }
        public string Password { get; set; }
        public string RememberMe { get; set; }
        public string Login { get; set; }
        public string ForgotPassword { get; set; }

        public string Search { get; set; }
        public string Home { get; set; }
        public string Back { get; set; }
        public string News { get; set; }
        public string Absences { get; set; }
        public string MyProfile { get; set; }
        public string NewPassword { get; set; }
        public string RepeatPassword { get; set; }
        public string Save { get; set; }
        public string Profile { get; set; }

        public string IpAddress { get; set; }
        public string Port { get; set; }
        public string ConnectWithServices { get; set; }

        public string Holidays { get; set; }
        public string RemainingLeaves { get; set; }
        public string Vacations { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Duration { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public string LeaveReason { get; set; }
        public string AttachDocuments { get; set; }
        public string Apply { get; set; }

        public string Type { get; set; }
        public string Status { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Reason { get; set; }
        public string ViewDocument { get; set; }
        public string ApplyFilter { get; set; }

        public string LogOut { get; set; }

        public string Edit { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string PostalCode { get; set; }
        public string Town { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailId { get; set; }
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }

        public string SelectionOfLanguage { get; set; }
        public string ChangePassword { get; set; }

        public string Done { get; set; }
        public string OK { get; set; }
        public string Yes { get; set; }
        public string No { get; set; }

        public string Weak { get; set; }
        public string Medium { get; set; }
        public string Strong { get; set; }
        public string VeryStrong { get; set; }

        public string Information { get; set; }
        public string New { get; set; }

        public string SelectLanguage { get; set; }
        public string SelectCountry { get; set; }
        public string SelectTown { get; set; }
        public string SelectType { get; set; }

        public string Internet { get; set; }
        public string Server { get; set; }

        public string Cancel { get; set; }
        public string ChooseFromGallery { get; set; }
        public string Camera { get; set; }
        public string TakeImage { get; set; }
        #endregion

        #region Messages
        /// <summary>
        /// These stored messages come from the Messages enum. PleaseEnterData, PleaseSelect and
        /// UnableToConnect act as templates whose "$1" marker is filled by the read-only composites
        /// below.
        /// </summary>
        public string AppCrashException { get; set; }
        public string PleaseEnterData { get; set; }
        public string PleaseSelect { get; set; }
        public string ReadingDataPleaseWait { get; set; }
        public string LogoutMessage { get; set; }
        public string UnableToConnect { get; set; }
        public string LeaveApplySuccessfully { get; set; }

        /// <summary>
        /// Declared with the messages but assigned in the constructor next to the plain words,
        /// still from the Messages enum rather than AppWords.
        /// </summary>
        public string MismatchPassword { get; set; }

        /// <summary>
        /// Built fresh on each read, so nothing is cached. With a template such as "Please enter
        /// $1" and IpAddress "IP address", the result is "Please enter IP address".
        /// </summary>
        public string PleaseEnterIPAddress { get { return GetMessage(PleaseEnterData, IpAddress); } }
        public string PleaseEnterPort { get { return GetMessage(PleaseEnterData, Port); } }

        /// <summary>
        /// Both password prompts reuse the PleaseEnterData template. They differ only in the field
        /// word put in place of "$1".
        /// </summary>
        public string PleaseEnterNewPassword { get { return GetMessage(PleaseEnterData, NewPassword); } }
        public string PleaseEnterConfirmPassword { get { return GetMessage(PleaseEnterData, RepeatPassword); } }

        /// <summary>
        /// Despite the "Enter" in their names, both date messages and the leave type message use
        /// the PleaseSelect template, not PleaseEnterData.
        /// </summary>
        public string PleaseEnterFromDate { get { return GetMessage(PleaseSelect, FromDate); } }
        public string PleaseEnterToDate { get { return GetMessage(PleaseSelect, ToDate); } }
        public string PleaseSelectLeaveType { get { return GetMessage(PleaseSelect, Type); } }

        /// <summary>
        /// Both connection messages share the UnableToConnect template and differ only in the word
        /// filled in: Internet here, Server below.
        /// </summary>
        public string ConnectionIsNotAvailable { get { return GetMessage(UnableToConnect, Internet); } }
        public string ServerIsNotReachable
        {
            get { return GetMessage(UnableToConnect, Server); }
        }
        #endregion

        /// <summary>
        /// Runs one assignment per stored property, each reading the description of an enum member.
        /// Any exception thrown by GetEnumDescription propagates out, so the object is not created.
        /// </summary>
        public Language()
        {
            User = AppWords.User.GetEnumDescription();
            Password = AppWords.Password.GetEnumDescription();
            RememberMe = AppWords.RememberMe.GetEnumDescription();
            Login = AppWords.Login.GetEnumDescription();
            ForgotPassword = AppWords.ForgotPassword.GetEnumDescription();
            Search = AppWords.Search.GetEnumDescription();
            Home = AppWords.Home.GetEnumDescription();
            Back = AppWords.Back.GetEnumDescription();
            News = AppWords.News.GetEnumDescription();
            Absences = AppWords.Absences.GetEnumDescription();
            MyProfile = AppWords.MyProfile.GetEnumDescription();
            NewPassword = AppWords.NewPassword.GetEnumDescription();
            RepeatPassword = AppWords.RepeatPassword.GetEnumDescription();
            Save = AppWords.Save.GetEnumDescription();
            Profile = AppWords.Profile.GetEnumDescription();
            IpAddress = AppWords.IpAddress.GetEnumDescription();
            Port = AppWords.Port.GetEnumDescription();
            ConnectWithServices = AppWords.ConnectWithServices.GetEnumDescription();
            Holidays = AppWords.Holidays.GetEnumDescription();
            RemainingLeaves = AppWords.RemainingLeaves.GetEnumDescription();
            // Vacations is filled from the Holidays enum member, so both properties start with the
            // same text.
            Vacations = AppWords.Holidays.GetEnumDescription();
            FromDate = AppWords.FromDate.GetEnumDescription();
            ToDate = AppWords.ToDate.GetEnumDescription();
            FromTime = AppWords.FromTime.GetEnumDescription();
            ToTime = AppWords.ToTime.GetEnumDescription();
            Duration = AppWords.Duration.GetEnumDescription();
            // LeaveReason and Reason (below) both come from AppWords.Reason and start out
            // identical.
            LeaveReason = AppWords.Reason.GetEnumDescription();
            AttachDocuments = AppWords.AttachDocuments.GetEnumDescription();
            Apply = AppWords.Apply.GetEnumDescription();
            Type = AppWords.Type.GetEnumDescription();
            Status = AppWords.Status.GetEnumDescription();
            From = AppWords.From.GetEnumDescription();
            To = AppWords.To.GetEnumDescription();
            Reason = AppWords.Reason.GetEnumDescription();
            ViewDocument = AppWords.ViewDocument.GetEnumDescription();
            ApplyFilter = AppWords.ApplyFilter.GetEnumDescription();
            LogOut = AppWords.LogOut.GetEnumDescription();
            Edit = AppWords.Edit.GetEnumDescription();
            Name = AppWords.Name.GetEnumDescription();
            Street = AppWords.Street.GetEnumDescription();
            HouseNumber = AppWords.HouseNumber.GetEnumDescription();
            PostalCode = AppWords.PostalCode.GetEnumDescription();
            Town = AppWords.Town.GetEnumDescription();
            Country = AppWords.Country.GetEnumDescription();
            PhoneNumber = AppWords.PhoneNumber.GetEnumDescription();
            EmailId = AppWords.EmailId.GetEnumDescription();
            BankName = AppWords.BankName.GetEnumDescription();
            AccountNumber = AppWords.AccountNumber.GetEnumDescription();
            IBAN = AppWords.IBAN.GetEnumDescription();
            BIC = AppWords.BIC.GetEnumDescription();
            SelectionOfLanguage = AppWords.SelectionOfLanguage.GetEnumDescription();
            ChangePassword = AppWords.ChangePassword.GetEnumDescription();
            Done = AppWords.Done.GetEnumDescription();
            OK = AppWords.OK.GetEnumDescription();
            Yes = AppWords.Yes.GetEnumDescription();
            No = AppWords.No.GetEnumDescription();
            // Placed among the word assignments but read from the Messages enum.
            MismatchPassword = Messages.MismatchPassword.GetEnumDescription();
            Weak = AppWords.Weak.GetEnumDescription();
            Medium = AppWords.Medium.GetEnumDescription();
            Strong = AppWords.Strong.GetEnumDescription();
            VeryStrong = AppWords.VeryStrong.GetEnumDescription();
            Information = AppWords.Information.GetEnumDescription();
            New = AppWords.New.GetEnumDescription();
            SelectLanguage = AppWords.SelectLanguage.GetEnumDescription();
            SelectCountry = AppWords.SelectCountry.GetEnumDescription();
            SelectTown = AppWords.SelectTown.GetEnumDescription();
            // The SelectType property is filled from the SelectLeaveType enum member, not one
            // named SelectType.
            SelectType = AppWords.SelectLeaveType.GetEnumDescription();
            Internet = AppWords.Internet.GetEnumDescription();
            Server = AppWords.Server.GetEnumDescription();
            Cancel = AppWords.Cancel.GetEnumDescription();
            Camera = AppWords.Camera.GetEnumDescription();
            ChooseFromGallery = AppWords.ChooseFromGallery.GetEnumDescription();
            TakeImage = AppWords.TakeImage.GetEnumDescription();

            // These templates must be non-null before any composite getter runs, because
            // GetMessage calls Replace on them. Assigning them after the words is fine, since the
            // composites are only combined when read.
            PleaseEnterData = Messages.PleaseEnterData.GetEnumDescription();
            PleaseSelect = Messages.PleaseSelect.GetEnumDescription();
            AppCrashException = Messages.AppCrashException.GetEnumDescription();
            LeaveApplySuccessfully = Messages.LeaveApplySuccessfully.GetEnumDescription();
            LogoutMessage = Messages.LogoutMessage.GetEnumDescription();
            ReadingDataPleaseWait = Messages.ReadingDataPleaseWait.GetEnumDescription();
            UnableToConnect = Messages.UnableToConnect.GetEnumDescription();
        }

        /// <summary>
        /// Shared helper for every composite message. The message is the template and fieldName is
        /// the word put into it.
        /// </summary>
        private string GetMessage(string message, string fieldName)
        {
            // string.Replace substitutes every "$1", so "$1 or $1" with "Port" gives "Port or
            // Port". A template without the marker comes back unchanged. A null template throws
            // NullReferenceException. A null fieldName removes the marker, so "Enter $1" becomes
            // "Enter ".
            return message.Replace("$1", fieldName);
        }
    }
}
