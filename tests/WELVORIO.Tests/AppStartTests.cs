/*
 * From the launcher: start, server setup, login, forgot password, the log file.
 */
using System;
using System.IO;
using WELVORIO.Droid;
using Xunit;

namespace WELVORIO.Tests
{
    /// <summary>
    /// Each test builds its own AppSession, which deletes the stored settings before the start, so
    /// every test begins at a first start with the server setup screen.
    /// </summary>
    public class AppStartTests
    {
        [Fact]
        public void Start_OpensServerSetupFirstAndLoginOnceTheServerIsKept()
        {
            using (var app = new AppSession())
            {
                Assert.Contains("screen opened: IPPortConfigActivity", app.Output);
                // Connecting stores the address and port, so the restart below skips server setup
                // and opens the login screen directly.
                Assert.Contains("screen opened: LoginActivity", app.Run("type ipAddress 127.0.0.1", "type port " + app.Port, "tap connectServices"));

                // Restart replaces Output with what the new start printed, so the asserts after it
                // see only the second start.
                app.Restart();
                Assert.Contains("screen opened: LoginActivity", app.Output);
                Assert.DoesNotContain("IPPortConfigActivity", app.Output);
            }
        }

        [Fact]
        public void Start_WithoutNetworkSaysSoAndCloses()
        {
            using (var app = new AppSession())
            {
                // On the first screen "back" closes the app; the test then switches the network
                // off and opens the splash screen again on the same device.
                Assert.Contains("app closed", app.Run("back"));
                app.Device.NetworkOn = false;

                // Open returns what that start printed, so both the toast and the close are
                // checked in one text.
                var output = app.Device.Open(typeof(SplashActivity));

                Assert.Contains("toast: Unable to connect to Internet", output);
                Assert.Contains("app closed", output);
            }
        }

        [Fact]
        public void ServerSetup_AsksForEachFieldAndRefusesAnUnreachableServer()
        {
            using (var app = new AppSession())
            {
                // Checks run in field order: with both fields empty only the IP address is asked
                // for, and each "dialog OK" dismisses the previous message before the next tap.
                Assert.Contains("Please enter IP address", app.Run("tap connectServices"));
                Assert.Contains("Please enter Port", app.Run("dialog OK", "type ipAddress 127.0.0.1", "tap connectServices"));
                // FreePort returns a port that was just released, so nothing listens there and the
                // connect attempt fails, giving the unreachable-server message.
                Assert.Contains("Unable to connect to Server", app.Run("dialog OK", "type port " + AppSession.FreePort(), "tap connectServices"));

                var output = app.Run("dialog OK", "type port " + app.Port, "tap connectServices");

                Assert.Contains("screen opened: LoginActivity", output);
                Assert.Contains("screen closed: IPPortConfigActivity", output);
            }
        }

        [Fact]
        public void Login_ShowsTheServersRefusalOpensHomeAndRemembersTheUser()
        {
            using (var app = new AppSession())
            {
                // "screen" dumps the views of the top screen; the login screen must show its image
                // as a bitmap.
                var login = app.Run("type ipAddress 127.0.0.1", "type port " + app.Port, "tap connectServices", "screen");
                Assert.Contains("GarretorImageView ImageView image bitmap", login);

                Assert.Contains("Unknown user or wrong password", app.Run("type loginUsername anna", "type loginPassword wrong", "tap login"));
                // The wrong-password dialog is dismissed first; tapping rememberMeLayout before
                // login is what makes the fields come back after the restart.
                var home = app.Run("dialog OK", "type loginPassword Welcome1", "tap rememberMeLayout", "tap login");
                Assert.Contains("screen opened: HomeActivity", home);

                app.Restart();
                // After the restart the login screen shows the typed user name and password, and
                // tapping login alone reaches Home.
                var screen = app.Run("screen");
                Assert.Contains("loginUsername EditText \"anna\"", screen);
                Assert.Contains("loginPassword EditText \"Welcome1\"", screen);
                Assert.Contains("screen opened: HomeActivity", app.Run("tap login"));
            }
        }

        [Fact]
        public void ForgotPassword_ShowsTheServersAnswerForTheTypedUser()
        {
            using (var app = new AppSession())
            {
                // No user name is typed yet, so the server's refusal is shown and no sent-mail
                // message appears.
                var refused = app.Run("type ipAddress 127.0.0.1", "type port " + app.Port, "tap connectServices", "tap forgotPassword");
                Assert.Contains("Unknown user", refused);
                Assert.DoesNotContain("was sent", refused);

                Assert.Contains("A mail to reset your password was sent to anna@example.com", app.Run("dialog OK", "type loginUsername anna", "tap forgotPassword"));
            }
        }

        [Fact]
        public void Log_InfoAndErrorsReachTheDailyFile()
        {
            using (var app = new AppSession())
            {
                // GetTempFileName creates an empty file that can be picked; deleting it before
                // applying makes the apply step fail on a missing file, which the app reports and
                // logs.
                var picture = Path.GetTempFileName();
                app.LogIn();
                // "token log-token" hands the app a push token, which it writes to the log with
                // the version prefix checked below.
                app.Run("token log-token", "tap absencesLayout", "tap applyLeaveButton", "tap cameraButton", "dialog Choose from gallery",
                    "pick " + picture, "tap fromDate", "date 2026-01-05", "tap toDate", "date 2026-01-06", "tap type", "item im__select_list__list_view 0");
                File.Delete(picture);

                Assert.Contains("Something went wrong", app.Run("tap applyButton"));

                // The log file is named after today's date as yyyyMMdd and lies under the
                // session's data folder.
                var log = File.ReadAllText(Path.Combine(AppSession.DataDir, "files", "Logs", "Log - " + DateTime.Now.ToString("yyyyMMdd") + ".log"));
                Assert.Contains("Message: Version 1: Firebase: log-token", log);
                Assert.Contains("Message: Error in NewLeaveView.ApplyForLeave", log);
                Assert.Contains("FileNotFoundException", log);
            }
        }
    }
}
