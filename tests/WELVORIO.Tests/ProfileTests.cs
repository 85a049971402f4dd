/*
 * From the launcher: profile, country and town lists, language, change
 * password, rotation; then the rules they rest on: password scores, list filters, password checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ninject;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Shared;
using WELVORIO.Shared.DependencyResolver;
using WELVORIO.Shared.Utilities;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities.DeviceHelper;
using Xunit;

namespace WELVORIO.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// The key fields of the test user's profile record; the JSON object is left open so
        /// callers append more fields and close it.
        /// </summary>
        private const string AnnasRow = "{\"UsrCd\":\"anna\",\"CoCd\":\"HQ\",\"RecordId\":101,\"ModificationSeqNr\":1";

        // A second client of the HR server.
        private static string Post(AppSession app, string service, string body)
        {
            using (var client = new HttpClient())
            {
                var reply = client.PostAsync(app.Server.Url + "BelraRa/rest/BelraRaService/" + service, new StringContent(body)).Result;
                return reply.Content.ReadAsStringAsync().Result;
            }
        }

        /// <summary>
        /// Reads the profile record as the server now holds it.
        /// </summary>
        private static string AnnasProfile(AppSession app) => Post(app, "HR_UserDataGet", "{\"dsUserData\":{\"ttUserData\":[" + AnnasRow + "}]}}");

        [Fact]
        public void Profile_LoadsSavesEditsAndShowsTheServersRefusalOfAStaleSave()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                var screen = app.Run("tap profileLayout", "screen");
                // The profile loads from the server, with the country shown by name in a custom
                // edit text.
                Assert.Contains("Profile_et_Name EditText \"Anna Peeters\"", screen);
                Assert.Contains("Profile_et_Country UICustomEditText \"Belgium\"", screen);

                // A save from the second client makes the app's loaded copy out of date, so the
                // app's save below is refused and the screen stays open.
                Post(app, "HR_UserDataSet", "{\"dsUserData\":{\"ttUserData\":[" + AnnasRow + ",\"Phone\":\"0470\"}]}}");
                var stale = app.Run("type Profile_et_Street Meir", "tap Profile_btn_Save");
                Assert.Contains("The profile was changed in the meantime, please reload it", stale);
                Assert.DoesNotContain("screen closed", stale);

                // Reopening the profile loads the current record, and the same edit then saves and
                // closes the screen.
                Assert.Contains("screen closed: ProfileActivity", app.Run("dialog OK", "back", "tap profileLayout", "type Profile_et_Street Meir", "tap Profile_btn_Save"));
                // The server's record now holds the new street.
                Assert.Contains("\"Street\":\"Meir\",", AnnasProfile(app));
            }
        }

        [Fact]
        public void CountryAndTown_SearchNarrowsTheListsAndAPickFillsTheProfile()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // The country list opens unfiltered, with Germany at index 2.
                Assert.Contains("[2] Germany", app.Run("tap profileLayout", "tap Profile_et_Country", "screen"));
                // The search matches inside the name and ignores case: "ERL" keeps only
                // Netherlands.
                var countries = app.Run("type im__common__search ERL", "screen");
                Assert.Contains("[0] Netherlands", countries);
                // Picking the row closes the list and fills the country field.
                Assert.Contains("Profile_et_Country UICustomEditText \"Netherlands\"", app.Run("item im__select_list__list_view 0", "screen"));

                // The postal code is cleared first, so the town list for the picked country is not
                // narrowed by a postal code and starts with Amsterdam.
                Assert.Contains("[0] Amsterdam, 1011", app.Run("type Profile_et_PostalCode ", "tap Profile_et_Town", "screen"));
                // "rott" finds Rotterdam; picking it fills both town and postal code and leaves
                // the country as picked.
                var profile = app.Run("type im__common__search rott", "item im__select_list__list_view 0", "screen");
                Assert.Contains("Profile_et_Town UICustomEditText \"Rotterdam\"", profile);
                Assert.Contains("Profile_et_PostalCode EditText \"3011\"", profile);
                Assert.Contains("Profile_et_Country UICustomEditText \"Netherlands\"", profile);
            }
        }

        [Fact]
        public async Task Language_NederlandsRelabelsOpenScreensIsSavedAndKeptForTheNextStart()
        {
            using (var app = new AppSession())
            {
                // The finally block sets the language back to English even when an assert fails,
                // because preferences and configuration are shared by the process and the later
                // tests expect English labels.
                try
                {
                    app.LogIn();
                    app.Run("tap profileLayout");
                    // Keeps the screen the rotation replaces, to check later that this old
                    // instance was not relabelled.
                    var rotatedAway = app.Device.TopActivity;
                    var list = app.Run("rotate", "tap Profile_selectLanguage", "screen");
                    // The current language is marked checked in the list.
                    Assert.Contains("[0] English (checked)", list);
                    Assert.Contains("[1] Nederlands", list);

                    // Picking Nederlands and confirming relabels the open profile screen,
                    // including the Home tab label.
                    var profile = app.Run("item Profile_lv_SelectLanguage 1", "tap Bottom_btn_done", "screen");
                    Assert.Contains("ProfileActivity \"Profiel\"", profile);
                    Assert.Contains("Profile_tv_Label_Name TextView \"Naam\"", profile);
                    Assert.Contains("homelabel TextView \"Start\"", profile);
                    // The screen the rotation destroyed no longer hears of the language.
                    Assert.Equal("Name", rotatedAway.FindViewById<Android.Widget.TextView>(Droid.Resource.Id.Profile_tv_Label_Name).Text);
                    // The language is stored on the server in the profile as NLD.
                    Assert.Contains("\"LanCd\":\"NLD\"", AnnasProfile(app));
                    // The language's save must not leave the screen's own Save stale.
                    Assert.Contains("screen closed: ProfileActivity", app.Run("tap Profile_btn_Save"));

                    app.Restart();
                    // After the restart the login button is already in Dutch, so the choice is
                    // also kept on the device; picking English again relabels the profile.
                    Assert.Contains("login Button \"Inloggen\"", app.Run("screen"));
                    Assert.Contains("Profile_tv_Label_Name TextView \"Name\"", app.Run("type loginUsername anna", "type loginPassword Welcome1", "tap login",
                        "tap profileLayout", "tap Profile_selectLanguage", "item Profile_lv_SelectLanguage 0", "tap Bottom_btn_done", "screen"));
                }
                finally
                {
                    // Resets the stored language and applies it again.
                    Dependencies.Container.Get<IAppPreferences>().Language = "ENG";
                    await Dependencies.Container.Get<AppConfiguration>().SetLanguage();
                }
            }
        }

        [Fact]
        public void ChangePassword_StrengthFollowsTypingEntriesAreCheckedAndTheNextLoginNeedsTheNewPassword()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // Strength is recomputed on each typed text: "abc" scores Weak in red, "Abcdefg1!"
                // Very strong in green.
                Assert.Contains("password_strength TextView \"Weak\" color #FF5353",
                    app.Run("tap profileLayout", "tap Profile_changePassword", "type im__change_password__new_password abc", "screen"));
                Assert.Contains("password_strength TextView \"Very strong\" color #00AA0D", app.Run("type im__change_password__new_password Abcdefg1!", "screen"));

                // Save checks the entries: the empty repeat field is asked for, then a repeat that
                // differs is refused.
                Assert.Contains("Please enter Repeat password", app.Run("tap im__change_password__save_button"));
                Assert.Contains("The passwords do not match", app.Run("dialog OK", "type im__change_password__repeat_password Abcdefg1?", "tap im__change_password__save_button"));
                // With the new password emptied, it is asked for even though the repeat field is
                // filled.
                Assert.Contains("Please enter New password", app.Run("dialog OK", "type im__change_password__new_password ", "tap im__change_password__save_button"));
                // Matching passwords save, show a toast and close the screen.
                var changed = app.Run("dialog OK", "type im__change_password__new_password Abcdefg1?", "tap im__change_password__save_button");
                Assert.Contains("toast: Your password has been changed", changed);
                Assert.Contains("screen closed: ChangePasswordActivity", changed);

                app.Restart();
                // After the restart the old password is refused and the new one logs in, so the
                // change reached the server.
                Assert.Contains("Unknown user or wrong password", app.Run("type loginUsername anna", "type loginPassword Welcome1", "tap login"));
                Assert.Contains("screen opened: HomeActivity", app.Run("dialog OK", "type loginPassword Abcdefg1?", "tap login"));
            }
        }

        [Fact]
        public void Rotation_KeepsTheProfilesEditsAndTheCountryAndTownSearches()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // The typed street survives rotation.
                Assert.Contains("Profile_et_Street EditText \"Meir\"", app.Run("tap profileLayout", "type Profile_et_Street Meir", "rotate", "screen"));

                // The search text and the list it narrowed both survive rotation.
                var countries = app.Run("tap Profile_et_Country", "type im__common__search ger", "rotate", "screen");
                Assert.Contains("im__common__search EditText \"ger\"", countries);
                Assert.Contains("[0] Germany", countries);

                // "back" closes the country list without a pick; the town search by postal code
                // "9000" finds Gent and survives rotation.
                var towns = app.Run("back", "type Profile_et_PostalCode ", "tap Profile_et_Town", "type im__common__search 9000", "rotate", "screen");
                Assert.Contains("[0] Gent, 9000", towns);
                var profile = app.Run("item im__select_list__list_view 0", "screen");
                Assert.Contains("Profile_et_Town UICustomEditText \"Gent\"", profile);
                // Picking after the rotations still fills the profile, which keeps the street
                // typed before them.
                Assert.Contains("Profile_et_Street EditText \"Meir\"", profile);
            }
        }

        [Fact]
        public void PasswordAdvisor_AddsAStepForLengthDigitMixedCaseAndSymbol()
        {
            // Null and empty give Blank; otherwise the score starts at VeryWeak and rises one step
            // each for at least eight characters, a digit, mixed case and a symbol, with a space
            // counting as a symbol ("ab c").
            Assert.Equal(PasswordScore.Blank, PasswordAdvisor.CheckStrength(null));
            Assert.Equal(PasswordScore.Blank, PasswordAdvisor.CheckStrength(""));
            Assert.Equal(PasswordScore.VeryWeak, PasswordAdvisor.CheckStrength("abcdefg"));
            Assert.Equal(PasswordScore.VeryWeak, PasswordAdvisor.CheckStrength("ABC"));
            foreach (var oneStep in new[] { "abcdefgh", "abc1", "abC", "ab c" })
            {
                Assert.Equal(PasswordScore.Weak, PasswordAdvisor.CheckStrength(oneStep));
            }
            // Two steps: "abcdefg1" has eight characters and a digit; adding a capital gives
            // Strong and a "!" gives VeryStrong.
            Assert.Equal(PasswordScore.Medium, PasswordAdvisor.CheckStrength("abcdefg1"));
            Assert.Equal(PasswordScore.Strong, PasswordAdvisor.CheckStrength("Abcdefg1"));
            Assert.Equal(PasswordScore.VeryStrong, PasswordAdvisor.CheckStrength("Abcdefg1!"));
        }

        [Fact]
        public async Task CountryAndTownLists_FilterIgnoringCaseTownsByNameOrPostCodeAndEndALoadAlsoWhenItFails()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                var countries = new SelectCountryView();
                // SetCountries fills the list directly; SearchValue then filters ignoring case,
                // and an empty search shows all three again.
                countries.SetCountries(new[] { "Belgium", "Netherlands", "Germany" }.Select(d => new CountryResource { Descr = d }).ToList());
                countries.SearchValue = "LAND";
                Assert.Equal(new[] { "Netherlands" }, countries.Countries.Select(c => c.Descr));
                countries.SearchValue = "";
                Assert.Equal(3, countries.Countries.Count);

                // LoadTowns fetches from the server for the set country and postal code; with "3"
                // the server returns the two towns shown.
                var towns = new SelectTownView { CountryCode = "NL", PostCode = "3" };
                await towns.LoadTowns();
                Assert.Equal(new[] { "Rotterdam", "Utrecht" }, towns.Towns.Select(t => t.Town));
                // The second town has no name, yet a search by its postal code still finds it,
                // while "GEN" matches by name ignoring case.
                towns.SetTowns(new List<TownResource> { new TownResource { Town = "Gent", PostCd = "9000" }, new TownResource { PostCd = "9050" } });
                towns.SearchValue = "GEN";
                Assert.Equal(new[] { "Gent" }, towns.Towns.Select(t => t.Town));
                towns.SearchValue = "905";
                Assert.Equal(new[] { "9050" }, towns.Towns.Select(t => t.PostCd));

                var ended = new TaskCompletionSource<bool>();
                // NotifyChanged fires when a load ends, also when it fails, so the test waits on
                // it; LoadCountries itself is not awaited.
                countries.NotifyChanged += () => ended.TrySetResult(true);
                app.Server.Stop();
                countries.LoadCountries();
                // Waits up to 30 seconds; the failed load then shows a dialog on the top screen.
                await ended.Task.WaitAsync(TimeSpan.FromSeconds(30));
                Assert.Contains("dialog:", app.Run("screen"));
            }
        }

        [Fact]
        public async Task ChangePasswordView_ChecksTheNewPasswordFirstComparesCaseAndColoursEachScore()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // Only the confirmation is set, so the empty new password is reported before any
                // comparison.
                var vm = new ChangePasswordView { ConfirmPassword = "Abcdefg1" };
                Assert.False((await vm.ChangePassword()).Result);
                Assert.Contains("Please enter New password", app.Run("dialog OK"));
                vm.NewPassword = "abcdefg1";
                // The comparison is case-sensitive: "abcdefg1" and "Abcdefg1" do not match.
                Assert.False((await vm.ChangePassword()).Result);
                Assert.Contains("The passwords do not match", app.Run("dialog OK"));

                var seen = new List<string>();
                // Each assignment of NewPassword raises the event with the score's text and RGB
                // colour.
                vm.PasswordStrengthChanged += (text, r, g, b) => seen.Add($"{text} {r},{g},{b}");
                foreach (var password in new[] { "a", "abcdefgh", "abcdefg1", "Abcdefg1", "Abcdefg1!", "" })
                {
                    vm.NewPassword = password;
                }
                // "a" scores VeryWeak but shows the same "Weak" text and red as "abcdefgh"; the
                // empty password gives empty text and black.
                Assert.Equal(new[] { "Weak 255,83,83", "Weak 255,83,83", "Medium 250,208,84", "Strong 4,255,23", "Very strong 0,170,13", " 0,0,0" }, seen);
            }
        }
    }
}
