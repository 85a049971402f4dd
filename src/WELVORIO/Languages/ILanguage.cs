/*
 * Declares the display texts as string properties, most named after an AppWords member for labels
 * or a Messages member for messages, so a translation keyed by that name has a property to land
 * in. A few texts have no member of the same name there, and the last nine are read-only through
 * this interface.
 */
namespace WELVORIO.Languages
{
    /// <summary>
    /// The app's display texts: labels and messages that a translation load replaces by name.
    /// </summary>
    public interface ILanguage
    {
        string User { get; set; }
        string Password { get; set; }
        string RememberMe { get; set; }
        string Login { get; set; }
        string ForgotPassword { get; set; }
        string Search { get; set; }
        string Home { get; set; }
        string Back { get; set; }
        string News { get; set; }
        string Absences { get; set; }
        string MyProfile { get; set; }
        string NewPassword { get; set; }
        string RepeatPassword { get; set; }
        string Save { get; set; }
        string Profile { get; set; }
        string IpAddress { get; set; }
        string Port { get; set; }
        string ConnectWithServices { get; set; }
        string Holidays { get; set; }
        string RemainingLeaves { get; set; }
        /// <summary>
        /// Vacations matches no AppWords member, so no word number carries this name.
        /// </summary>
        string Vacations { get; set; }
        string FromDate { get; set; }
        string ToDate { get; set; }
        string Duration { get; set; }
        string FromTime { get; set; }
        string ToTime { get; set; }
        /// <summary>
        /// LeaveReason also matches no AppWords member; AppWords number 26 is named Reason, the
        /// same as the Reason property below.
        /// </summary>
        string LeaveReason { get; set; }
        string AttachDocuments { get; set; }
        string Apply { get; set; }
        string Type { get; set; }
        string Status { get; set; }
        string From { get; set; }
        string To { get; set; }
        string Reason { get; set; }
        string ViewDocument { get; set; }
        string ApplyFilter { get; set; }
        string LogOut { get; set; }
        string Edit { get; set; }
        string Name { get; set; }
        string Street { get; set; }
        string HouseNumber { get; set; }
        string PostalCode { get; set; }
        string Town { get; set; }
        string Country { get; set; }
        string PhoneNumber { get; set; }
        string EmailId { get; set; }
        string BankName { get; set; }
        string AccountNumber { get; set; }
        string IBAN { get; set; }
        string BIC { get; set; }
        string SelectionOfLanguage { get; set; }
        string ChangePassword { get; set; }
        string Done { get; set; }
        string OK { get; set; }
        string Yes { get; set; }
        string No { get; set; }
        string Weak { get; set; }
        string Medium { get; set; }
        string Strong { get; set; }
        string VeryStrong { get; set; }
        string Information { get; set; }
        string New { get; set; }
        string SelectLanguage { get; set; }
        string SelectCountry { get; set; }
        string SelectTown { get; set; }
        /// <summary>
        /// SelectType matches no AppWords member; AppWords gives number 64 the name
        /// SelectLeaveType.
        /// </summary>
        string SelectType { get; set; }
        string Internet { get; set; }
        string Server { get; set; }
        string Cancel { get; set; }
        string ChooseFromGallery { get; set; }
        string Camera { get; set; }
        string TakeImage { get; set; }
        /// <summary>
        /// These eight properties, AppCrashException through MismatchPassword, share their names
        /// with the eight Messages members, numbers 1 to 8. The defaults for PleaseEnterData,
        /// PleaseSelect and UnableToConnect contain the token $1.
        /// </summary>
        string AppCrashException { get; set; }
        string PleaseEnterData { get; set; }
        string PleaseSelect { get; set; }
        string ReadingDataPleaseWait { get; set; }
        string LogoutMessage { get; set; }
        string UnableToConnect { get; set; }
        string LeaveApplySuccessfully { get; set; }
        string MismatchPassword { get; set; }
        /// <summary>
        /// From here on the properties have only getters, so code holding an ILanguage can read
        /// them but not assign them. None of these nine names appears in AppWords or Messages.
        /// </summary>
        string PleaseEnterIPAddress { get; }
        string PleaseEnterPort { get; }
        string PleaseEnterNewPassword { get; }
        string PleaseEnterConfirmPassword { get; }
        string PleaseEnterFromDate { get; }
        string PleaseEnterToDate { get; }
        string PleaseSelectLeaveType { get; }
        string ConnectionIsNotAvailable { get; }
        string ServerIsNotReachable { get; }
    }
}
