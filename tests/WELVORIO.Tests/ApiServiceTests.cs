/*
 * WELVORIOApiService against the HR server stand-in started in-process: the reply rules the app's
 * screens rest on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Api;
using WELVORIO.ApiServices.Requests;
using WELVORIO.Languages;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;
using Xunit;

namespace WELVORIO.Tests
{
    public class ApiServiceTests : IDisposable
    {
        private class Preferences : IAppPreferences
        {
            public string IPAddress { get; set; }
            public string Port { get; set; }
            public string Language { get; set; } = "ENG";
            public string Username { get; set; } = "anna";
            public string Password { get; set; } = "Welcome1";
            public string CompanyCode { get; set; } = "HQ";
            public bool RememberMe { get; set; }
            public string DeviceIdentity { get; set; }
            public string FCMToken { get; set; }
        }

        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so every test
        /// gets its own server and its own changes, such as a new password, never reach other
        /// tests.
        /// </summary>
        private readonly HRServer.Server _server;
        private readonly Preferences _preferences = new Preferences();
        private readonly WELVORIOApiService _service;

        public ApiServiceTests()
        {
            // Each instance takes a free port, so servers started for different tests do not
            // collide.
            _preferences.Port = AppSession.FreePort().ToString();
            _preferences.IPAddress = "127.0.0.1";
            _server = HRServer.Server.Start("http://127.0.0.1:" + _preferences.Port);
            _service = new WELVORIOApiService(new WELVORIOApi(_preferences), _preferences, new CommonDI(null, null, new Language()));
        }

        public void Dispose()
        {
            // Stops this test's server.
            _server.Dispose();
        }

        [Fact]
        public async Task Login_PassesTheServersVerdictAndMessageThrough()
        {
            var accepted = await _service.Login("anna", "Welcome1");
            var refused = await _service.Login("anna", "wrong");

            Assert.True(accepted.IsSuccess);
            Assert.Equal("HQ", accepted.Response.LogonCoCd);
            // A refusal still carries a Response, and its ErrMess is the same text as
            // ErrorMessage.
            Assert.False(refused.IsSuccess);
            Assert.False(string.IsNullOrEmpty(refused.ErrorMessage));
            Assert.Equal(refused.ErrorMessage, refused.Response.ErrMess);
        }

        [Fact]
        public async Task ChangePassword_StoresTheNewPasswordOnlyOnSuccess()
        {
            // The stored password is sent as the old one. Since it is wrong, the change is refused
            // and the stored value stays as it was.
            _preferences.Password = "not the old one";
            var refused = await _service.ChangePassword("Other123");
            Assert.False(refused.IsSuccess);
            Assert.Equal("not the old one", _preferences.Password);

            _preferences.Password = "Welcome1";
            var changed = await _service.ChangePassword("Other123");
            Assert.True(changed.IsSuccess);
            // Only a successful change overwrites the stored password.
            Assert.Equal("Other123", _preferences.Password);
            // The server now accepts the new password.
            Assert.True((await _service.Login("anna", "Other123")).IsSuccess);
        }

        [Fact]
        public async Task LeaveOverview_PutsHolidaysAndRemainingFirst()
        {
            var overview = await _service.GetLeaveOverview(DateTime.Now.Year);

            // The first row is the yearly allowance of 25 days. The second is what remains, which
            // is below 25 here. The rows after them are per leave type.
            Assert.Equal("Holidays", overview.Response[0].LeaveCdText);
            Assert.Equal("Remaining leaves", overview.Response[1].LeaveCdText);
            Assert.Equal(25, overview.Response[0].NbrOfDays);
            Assert.True(overview.Response[1].NbrOfDays < 25);
            Assert.True(overview.Response.Count > 2);
        }

        [Fact]
        public async Task News_EachItemGetsOnlyItsOwnAttachments()
        {
            var news = (await _service.GetUserNews()).Response;

            Assert.Equal(3, news.Count);
            // Each attachment's sequence number equals that of the news item that carries it.
            Assert.All(news, n => Assert.All(n.Attachment, a => Assert.Equal(n.EmployeenewsSeqNr, a.EmployeenewsSeqNr)));
            // Across all three items there is one attachment in total.
            Assert.Equal(1, news.Sum(n => n.Attachment.Count));
        }

        [Fact]
        public async Task NewLeave_IsListedWithItsAttachmentUntilDeleted()
        {
            var year = DateTime.Now.Year;
            // The content only has to come back unchanged, not be a whole image.
            var image = Convert.ToBase64String(new byte[] { 137, 80, 78, 71 });
            var created = await _service.NewLeave(
                new NewLeaveRequest { StartDateTime = new DateTime(year, 11, 2), StopDateTime = new DateTime(year, 11, 3), LeaveCd = "SICK", Descr = "Dentist" },
                new[] { new LeaveAttachmentRequest { FileName = "note.png", FileContent = image } }.ToList());
            Assert.True(created.IsSuccess);

            var leave = (await _service.GetUserLeaves(year)).Response.Single(j => j.Descr == "Dentist");
            // A leave created with attachments is flagged as having them.
            Assert.True(leave.AttachmentsYN);
            var attachments = await _service.GetAttachments(leave.RecordId);
            // The attachment is returned exactly as uploaded.
            Assert.Equal(new[] { image }, attachments.Response.Select(j => j.FileContent));

            Assert.True((await _service.LeaveDelete(leave.RecordId)).IsSuccess);
            // After the delete, the leave no longer appears in the list for that year.
            Assert.DoesNotContain((await _service.GetUserLeaves(year)).Response, j => j.Descr == "Dentist");

            // A start after the stop is refused with a message, and a null attachment list is
            // accepted as the argument.
            var refused = await _service.NewLeave(new NewLeaveRequest { StartDateTime = new DateTime(year, 11, 3), StopDateTime = new DateTime(year, 11, 2), LeaveCd = "SICK" }, null);
            Assert.False(refused.IsSuccess);
            Assert.False(string.IsNullOrEmpty(refused.ErrorMessage));
        }

        [Fact]
        public async Task Towns_EmptyFiltersListEveryTown()
        {
            // The empty country and town filters, null and "", list every town.
            var all = await _service.GetTowns(null, "", null);
            var dutch = await _service.GetTowns("NL", null, null);

            Assert.True(all.Response.Count > dutch.Response.Count);
            // Filtering by country keeps only the towns of that country.
            Assert.All(dutch.Response, j => Assert.Equal("NL", j.CntryCd));
        }
    }
}
