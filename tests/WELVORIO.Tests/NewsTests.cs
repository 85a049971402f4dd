/*
 * From the launcher: Home and its bottom tabs, the news list, the news
 * detail, push, rotation of the news list; then NewsView's rules the launcher tests miss.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ninject;
using WELVORIO.Shared.DependencyResolver;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;
using Xunit;

namespace WELVORIO.Tests
{
    public class NewsTests
    {
        /// <summary>
        /// Dates in the news list use the app's long date format, so the expected text is built the
        /// same way from today minus the given days.
        /// </summary>
        private static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToAppDateString(DateTimeFormat.Long);

        [Fact]
        public void Home_TilesOpenTheirScreensAndLogOutOnlyAfterYes()
        {
            using (var app = new AppSession())
            {
                // LogIn drives server setup and login, leaving Home on top.
                app.LogIn();
                // Each tile opens its screen and "back" returns to Home before the next tap.
                Assert.Contains("screen opened: ProfileActivity", app.Run("tap profileLayout", "back"));
                Assert.Contains("screen opened: NewsActivity", app.Run("tap newsLayout", "back"));
                Assert.Contains("screen opened: AbsencesActivity", app.Run("tap absencesLayout", "back"));

                Assert.Contains("Are you sure you want to log out?", app.Run("tap logOutLabel"));
                // "No" keeps Home on top; the second try with "Yes" goes to the login screen.
                Assert.Contains("screen: HomeActivity", app.Run("dialog No", "screen"));
                Assert.Contains("screen opened: LoginActivity", app.Run("tap logOutLabel", "dialog Yes"));

                // Preferences come from the dependency container shared by the process, so the
                // test reads what logout cleared.
                var preferences = Dependencies.Container.Get<IAppPreferences>();
                Assert.True(string.IsNullOrEmpty(preferences.Username));
                Assert.True(string.IsNullOrEmpty(preferences.Password));
                // After logout the login screen is the only one left, so back closes the app.
                Assert.Contains("app closed", app.Run("back"));
            }
        }

        [Fact]
        public void BottomTabs_GoWhereTheySayAndHideTheScreensOwnTab()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // On the news screen the news tab itself is hidden.
                Assert.Contains("newsLayout LinearLayout gone", app.Run("tap newsLayout", "screen"));
                Assert.Contains("screen opened: AbsencesActivity", app.Run("tap absencesLayout"));
                Assert.Contains("screen opened: ProfileActivity", app.Run("tap profileLayout"));

                // Going to news from profile closes profile and absences, so the screens open are
                // only Home and News.
                var news = app.Run("tap newsLayout");
                Assert.Contains("screen closed: ProfileActivity", news);
                Assert.Contains("screen closed: AbsencesActivity", news);
                Assert.Contains("screen opened: NewsActivity", news);
                // backLayout closes news and returns to Home.
                Assert.Contains("screen: HomeActivity", app.Run("tap backLayout", "screen"));
                Assert.Contains("screen opened: HomeActivity", app.Run("tap profileLayout", "tap homeLayout"));
                // TopActivity is the activity object itself, checked here by its type name.
                Assert.Equal("HomeActivity", app.Device.TopActivity.GetType().Name);
            }
        }

        [Fact]
        public void News_ListsAnnasNewsAndFlipsAndDeletesOnTheServerToo()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                var list = app.Run("tap newsLayout", "screen");
                // Rows come newest first, each with its read toggle label; the second row shows an
                // image instead of a title, and the text "Welkom" is not listed at all.
                Assert.Contains("[0] Mark as Read | Training catalogue | " + Day(1), list);
                Assert.Contains("[1] Mark as Read | image bitmap 16x16 | " + Day(6), list);
                Assert.Contains("[2] Mark as Unread | " + Day(20), list);
                Assert.DoesNotContain("Welkom", list);

                // rowtap taps a view inside a row: TVMarkRead flips the label of the first row,
                // IVDelete removes the third.
                Assert.Contains("[0] Mark as Unread | Training", app.Run("rowtap newsList 0 TVMarkRead", "screen"));
                Assert.DoesNotContain("[2]", app.Run("rowtap newsList 2 IVDelete", "screen"));

                // Reopening the news screen fetches the list again, so the flip and the delete
                // were kept by the server.
                var reloaded = app.Run("back", "tap newsLayout", "screen");
                Assert.Contains("[0] Mark as Unread | Training", reloaded);
                Assert.DoesNotContain(Day(20), reloaded);
            }
        }

        [Fact]
        public void NewsDetail_ShowsTheHtmlMarksItReadAndTheListReloads()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                var detail = app.Run("tap newsLayout", "item newsList 0", "screen");
                // Opening an item shows its HTML in a WebView as sent, including the "#" and "%"
                // characters.
                Assert.Contains("newsText WebView html \"<p>The new training catalogue is out.</p><ul><li>First aid (#1 choice, 100% online)</li>", detail);

                // Back reloads the list, whose first row is now marked read.
                Assert.Contains("[0] Mark as Unread | Training", app.Run("back", "screen"));
            }
        }

        [Fact]
        public void Push_TokenReachesTheServerOnceAUserIsSavedAndAMessageNotifies()
        {
            using (var app = new AppSession())
            {
                // A token given before login is not sent, since no user is saved yet.
                app.Run("token before-login");
                Assert.Null(app.Server.DeviceToken("anna"));
                app.LogIn();
                // After login the kept token is sent; WaitForToken polls because the send is not
                // awaited.
                Assert.Equal("before-login", WaitForToken(app, "before-login"));
                app.Run("token after-login");
                Assert.Equal("after-login", WaitForToken(app, "after-login"));

                // A push without title and text shows no notification and no error.
                var dataOnly = app.Run("push");
                Assert.DoesNotContain("error", dataOnly);
                Assert.DoesNotContain("notification:", dataOnly);
                Assert.Contains("notification: Payday | Salaries are paid today", app.Run("push Payday|Salaries are paid today"));
                // Notifications keeps each shown notification as "title | text".
                Assert.Contains("Payday | Salaries are paid today", app.Device.Notifications);
            }
        }

        /// <summary>The token is sent without being awaited, so the server may get it a moment later.</summary>
        private static string WaitForToken(AppSession app, string token)
        {
            // Polls up to 100 times with 50 ms pauses, about five seconds, then returns whatever
            // the server holds, so a miss shows up in the Equal assert with the actual value.
            for (var i = 0; i < 100 && app.Server.DeviceToken("anna") != token; i++)
            {
                Thread.Sleep(50);
            }
            return app.Server.DeviceToken("anna");
        }

        [Fact]
        public void Rotation_KeepsTheNewsListWithoutANewFetch()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                app.Run("tap newsLayout");
                // With the server stopped any new fetch would fail with a dialog, so the full list
                // and no dialog after the rotation show the list was kept.
                app.Server.Stop();

                var rotated = app.Run("rotate", "screen");

                Assert.Contains("[0] Mark as Read | Training catalogue", rotated);
                Assert.Contains("[2] Mark as Unread", rotated);
                Assert.DoesNotContain("dialog:", rotated);
            }
        }

        [Fact]
        public async Task NewsView_ReadAndDeleteOfAnItemGoneLocallyChangeTheServerButReportACrash()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // A NewsView built directly, with no screen of its own; its messages still appear
                // on the device's top screen, as "screen" shows.
                var view = new NewsView();

                // LoadNews was not called, so items 5003 and 5002 are not in this view's list; the
                // server still changes them, but the view reports failure with the generic
                // message.
                var read = await view.NewsRead(5003, true);
                Assert.False(read.IsSuccess);
                Assert.Contains("Something went wrong, please try again", app.Run("screen"));
                var deleted = await view.DeleteNews(5002);
                Assert.False(deleted.IsSuccess);
                Assert.Contains("Something went wrong, please try again", app.Run("dialog OK", "screen"));

                // Loading afterwards shows both changes on the server: 5003 is read and 5002 is
                // gone, leaving two items.
                await view.LoadNews();
                Assert.Equal(2, view.News.Count);
                Assert.True(view.News.Find(n => n.RecordId == 5003).ReadYN);
                Assert.DoesNotContain(view.News, n => n.RecordId == 5002);
            }
        }

        [Fact]
        public async Task NewsView_ShowsWhyTheServerFailedAndKeepsTheList()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                var view = new NewsView();
                await view.LoadNews();

                // 9999 matches no item: the delete shows the server's reason, while the read shows
                // a dialog with just the app title and an OK button.
                var deleted = await view.DeleteNews(9999);
                Assert.False(deleted.Result);
                Assert.Contains("News item not found", app.Run("screen"));
                var read = await view.NewsRead(9999, true);
                Assert.False(read.Result);
                Assert.Contains("dialog: QUAVOVIK mobile HR | [OK]", app.Run("dialog OK", "screen"));

                app.Server.Stop();
                // With the server stopped, LoadNews shows the connection error and keeps the three
                // items loaded before.
                await view.LoadNews();
                Assert.Contains("Connection refused", app.Run("dialog OK", "screen"));
                Assert.Equal(3, view.News.Count);
            }
        }
    }
}
