/*
 * Gives each interface word a fixed number and, in its Description attribute, an English default
 * text. Common.EnumToList<AppWords>() turns the members into EnumItem pairs in numeric order.
 * GetEnumDescription reads one member's default and returns the member name only when the
 * attribute is missing. For example, EnumToList yields 70 items, from Value 1 with Description
 * "User" to Value 70 with "Take image".
 */
using System.ComponentModel;

namespace WELVORIO.Languages
{
    /// <summary>
    /// Word numbers the HR server translates (HR_TranslateWord); each Description is the English
    /// text shown until a translation arrives.
    /// </summary>
    public enum AppWords
    {
        /// <summary>
        /// Numbers run from 1 to 70 with no gap or repeat. The integer is what EnumToList puts in
        /// Value, so an existing member must keep its number, and a new word takes the next free
        /// one, 71.
        /// </summary>
        [Description("User")]
        User = 1,
        [Description("Password")]
        Password = 2,
        /// <summary>
        /// GetEnumDescription returns the attribute text, so RememberMe yields "Remember me" with a
        /// space, while ToString() gives "RememberMe".
        /// </summary>
        [Description("Remember me")]
        RememberMe = 3,
        [Description("Login")]
        Login = 4,
        [Description("Forgot password")]
        ForgotPassword = 5,
        [Description("Search")]
        Search = 6,
        [Description("Home")]
        Home = 7,
        [Description("Back")]
        Back = 8,
        [Description("News")]
        News = 9,
        [Description("Absences")]
        Absences = 10,
        [Description("My profile")]
        MyProfile = 11,
        [Description("New password")]
        NewPassword = 12,
        [Description("Repeat password")]
        RepeatPassword = 13,
        [Description("Save")]
        Save = 14,
        [Description("Profile")]
        Profile = 15,
        [Description("IP address")]
        IpAddress = 16,
        [Description("Port")]
        Port = 17,
        [Description("Connect with services")]
        ConnectWithServices = 18,
        [Description("Holidays")]
        Holidays = 19,
        [Description("Remaining leaves")]
        RemainingLeaves = 20,
        [Description("From date")]
        FromDate = 21,
        [Description("To date")]
        ToDate = 22,
        [Description("From time")]
        FromTime = 23,
        [Description("To time")]
        ToTime = 24,
        [Description("Duration")]
        Duration = 25,
        /// <summary>
        /// ILanguage has both Reason and LeaveReason; this member's name matches Reason.
        /// </summary>
        [Description("Reason")]
        Reason = 26,
        [Description("Attach documents")]
        AttachDocuments = 27,
        [Description("Apply")]
        Apply = 28,
        [Description("Type")]
        Type = 29,
        [Description("Status")]
        Status = 30,
        [Description("From")]
        From = 31,
        [Description("To")]
        To = 32,
        [Description("View document")]
        ViewDocument = 33,
        [Description("Apply filter")]
        ApplyFilter = 34,
        [Description("Log out")]
        LogOut = 35,
        [Description("Edit")]
        Edit = 36,
        [Description("Name")]
        Name = 37,
        [Description("Street")]
        Street = 38,
        [Description("House number")]
        HouseNumber = 39,
        [Description("Postal code")]
        PostalCode = 40,
        [Description("Town")]
        Town = 41,
        [Description("Country")]
        Country = 42,
        [Description("Phone number")]
        PhoneNumber = 43,
        /// <summary>
        /// The default text is "Email", while the member and its ILanguage property are named
        /// EmailId.
        /// </summary>
        [Description("Email")]
        EmailId = 44,
        [Description("Bank name")]
        BankName = 45,
        [Description("Account number")]
        AccountNumber = 46,
        [Description("IBAN")]
        IBAN = 47,
        [Description("BIC")]
        BIC = 48,
        [Description("Selection of language")]
        SelectionOfLanguage = 49,
        [Description("Change password")]
        ChangePassword = 50,
        [Description("Done")]
        Done = 51,
        [Description("OK")]
        OK = 52,
        [Description("Yes")]
        Yes = 53,
        [Description("No")]
        No = 54,
        [Description("Weak")]
        Weak = 55,
        [Description("Medium")]
        Medium = 56,
        [Description("Strong")]
        Strong = 57,
        [Description("Very strong")]
        VeryStrong = 58,
        [Description("Information")]
        Information = 59,
        [Description("New")]
        New = 60,
        [Description("Select language")]
        SelectLanguage = 61,
        [Description("Select country")]
        SelectCountry = 62,
        [Description("Select town")]
        SelectTown = 63,
        /// <summary>
        /// ILanguage has no SelectLeaveType property; the nearest name there is SelectType.
        /// </summary>
        [Description("Select leave type")]
        SelectLeaveType = 64,
        [Description("Internet")]
        Internet = 65,
        [Description("Server")]
        Server = 66,
        [Description("Cancel")]
        Cancel = 67,
        [Description("Choose from gallery")]
        ChooseFromGallery = 68,
        [Description("Camera")]
        Camera = 69,
        /// <summary>
        /// TakeImage has the highest number, so it is the last item EnumToList returns, because
        /// Enum.GetValues sorts members by value rather than by where they are declared.
        /// </summary>
        [Description("Take image")]
        TakeImage = 70
    }
}
