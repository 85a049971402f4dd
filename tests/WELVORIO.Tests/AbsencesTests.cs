/*
 * From the launcher: absences, leave documents, leave info, new leave with its
 * leave type list, rotation; then the rules of AbsencesView and NewLeaveView those screens rest on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ninject;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Requests;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Models;
using WELVORIO.Shared.DependencyResolver;
using WELVORIO.Shared.Views;
using Xunit;

namespace WELVORIO.Tests
{
    public class AbsencesTests
    {
        /// <summary>
        /// Read once, when the class is first used. Every expected date, filter year and new-leave
        /// date below is built from it, so the assertions follow the current calendar year.
        /// </summary>
        private static readonly int Year = DateTime.Now.Year;

        /// <summary>
        /// A black PNG 3 or 5 pixels wide in the test data folder, as the camera or gallery hands one over.
        /// </summary>
        private static string Picture(int width)
        {
            // The GUID in the name gives each call its own file, so several pictures in one test
            // never overwrite one another.
            var path = Path.Combine(AppSession.DataDir, "picture-" + Guid.NewGuid().ToString("N") + ".png");
            // Width 3 selects the first fixed image and any other width selects the second, which
            // is why callers pass only 3 or 5.
            File.WriteAllBytes(path, Convert.FromBase64String(width == 3
                ? "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAAAAAC4HznGAAAAC0lEQVR42mNggAAAAAgAAST8BHIAAAAASUVORK5CYII="
                : "iVBORw0KGgoAAAANSUhEUgAAAAUAAAACCAAAAAC1AUmBAAAAC0lEQVR42mNgQAAAAAwAAe/oMyUAAAAASUVORK5CYII="));
            return path;
        }

        /// <summary>
        /// Resolved from the container on each access rather than stored, so a test gets the
        /// service registered at the moment it calls, after its AppSession has logged in.
        /// </summary>
        private static IHRBApiService Api => Dependencies.Container.Get<IHRBApiService>();

        /// <summary>
        /// The app logged in as anna, on the absences screen.
        /// </summary>
        private static AppSession Absences()
        {
            var app = new AppSession();
            // LogIn has to come first, because absencesLayout is tapped on the screen shown after
            // logging in.
            app.LogIn();
            app.Run("tap absencesLayout");
            // The caller owns the session and disposes it through its using block.
            return app;
        }

        [Fact]
        public void Absences_ListsThisYearAndSearchNarrowsByReasonOrTypeUntilCleared()
        {
            using (var app = Absences())
            {
                // Run returns text. With "screen" it holds the current views and list rows,
                // numbered from [0], in the form the assertions match.
                var list = app.Run("screen");
                // Each type command replaces the search text rather than adding to it. "SKI" finds
                // the ski trip by its reason regardless of case, and "leave" finds the sick leave
                // by its type.
                var byReason = app.Run("type search SKI", "screen");
                var byType = app.Run("type search leave", "screen");

                Assert.Contains("[0] Type : | Holiday | Status : | Approved | From : | 16-02-" + Year + " | To : | 20-02-" + Year + " | Duration : | 5 days | Reason : | Ski trip", list);
                Assert.Contains("[2] Type : | Holiday | Status : | Requested", list);
                Assert.DoesNotContain("Summer holiday", list);
                Assert.Contains("Reason : | Ski trip", byReason);
                Assert.Contains("[0] Type : | Sick leave", byType);
                // "[1]" appears in neither dump, so each search leaves exactly one row.
                Assert.DoesNotContain("[1]", byReason + byType);
                // Typing nothing clears the search, and the full list comes back with row [2]
                // again.
                Assert.Contains("[2] Type : | Holiday | Status : | Requested", app.Run("type search", "screen"));
            }
        }

        [Fact]
        public void Absences_FilterOffersSixYearsOneCheckedAndApplyReloadsThatYear()
        {
            using (var app = Absences())
            {
                // The six boxes run from Year-5 to Year, so checkBox5 is last year; for example,
                // in 2025 they span 2020 to 2025 and box 5 is 2024.
                var popup = app.Run("tap filterLayout", "tap checkBox5", "screen");
                var lastYear = app.Run("tap applyFilterButton", "screen");

                Assert.Contains("checkBox1 FilterCheckbox \"" + (Year - 5) + "\"\n", popup);
                // This one contiguous match shows that box 5 alone carries "checked" and that box
                // 6, this year, follows it unchecked.
                Assert.Contains("checkBox5 FilterCheckbox \"" + (Year - 1) + "\" checked\n  checkBox6 FilterCheckbox \"" + Year + "\"\n", popup);
                // Applying writes the chosen year into filterText, reloads the rows for that year
                // and hides the popup.
                Assert.Contains("filterText TextView \"" + (Year - 1) + "\"", lastYear);
                Assert.Contains("[1] Type : | Training | Status : | Approved | From : | 06-10-" + (Year - 1), lastYear);
                Assert.DoesNotContain("Ski trip", lastYear);
                Assert.Contains("filterPopup RelativeLayout gone", lastYear);
            }
        }

        [Fact]
        public void Absences_DeleteRemovesADeletableLeaveOnTheServerAndIgnoresOthers()
        {
            using (var app = Absences())
            {
                // Rows are addressed by position. Row 0 is the approved ski trip, which is not
                // deletable, so no dialog opens and every row stays.
                var kept = app.Run("rowtap absenseListView 0 itemAbsenceDeleteImageView", "screen");
                // Row 2 is the requested leave, and deleting it drops only that row.
                var deleted = app.Run("rowtap absenseListView 2 itemAbsenceDeleteImageView", "screen");

                Assert.DoesNotContain("dialog:", kept);
                Assert.Contains("Family visit", kept);
                Assert.DoesNotContain("Family visit", deleted);
                Assert.Contains("Flu", deleted);
                // Going back and reopening reloads the list from the server, so its absence there
                // shows the delete reached the server and not just the shown list.
                Assert.DoesNotContain("Family visit", app.Run("back", "tap absencesLayout", "screen"));
            }
        }

        [Fact]
        public async Task LeaveDocuments_PagesThroughTheLeavesImages()
        {
            using (var app = Absences())
            {
                // Select is lazy, so Picture writes the two files only when ToList enumerates this
                // below, in width order 3 then 5.
                var files = new[] { 3, 5 }.Select(w => new LeaveAttachmentRequest { FileName = w + ".png", FileContent = Convert.ToBase64String(File.ReadAllBytes(Picture(w))) });
                var leave = new NewLeaveRequest { StartDateTime = new DateTime(Year, 11, 2), StopDateTime = new DateTime(Year, 11, 3), LeaveCd = "TRAIN" };
                Assert.True((await Api.NewLeave(leave, files.ToList())).IsSuccess);

                // Applying the filter without changing a box reloads the list, so the leave
                // created through the API shows up as row 3.
                var first = app.Run("tap filterLayout", "tap applyFilterButton", "rowtap absenseListView 3 itemAbsenceViewDocumentLabel", "screen");
                // The pager index is zero-based, so 1 is the second page.
                var second = app.Run("item viewPager 1", "screen");

                // The bitmap sizes tie each page to its file in upload order. The page counter is
                // shown as current and total with a backslash between them.
                Assert.Contains("IVManual ImageView image bitmap 3x2\n  pageNumber UITextView \"1\\2\"", first);
                Assert.Contains("IVManual ImageView image bitmap 5x2\n  pageNumber UITextView \"2\\2\"", second);
            }
        }

        [Fact]
        public void LeaveInfo_ShowsTheFilterYearsHolidaysRemainingAndDaysPerType()
        {
            using (var app = Absences())
            {
                var thisYear = app.Run("tap leaveInfoButton", "screen");
                // The filter is set to last year before leave info opens, so the info screen
                // follows the filter year.
                var lastYear = app.Run("back", "tap filterLayout", "tap checkBox5", "tap applyFilterButton", "tap leaveInfoButton", "screen");

                // Remaining is holidays minus the days taken as Holiday: 25 - 15 = 10 this year,
                // and 25 - 10 = 15 last year. Sick leave and training do not reduce it, and
                // training can be a half day.
                Assert.Contains("[0] Holidays | 25\n    [1] Remaining leaves | 10\n    [2] Holiday | 15\n    [3] Sick leave | 2\n    [4] Training | 0\n", thisYear);
                Assert.Contains("[1] Remaining leaves | 15\n    [2] Holiday | 10\n    [3] Sick leave | 0\n    [4] Training | 0.5\n", lastYear);
            }
        }

        [Fact]
        public void NewLeave_AsksForEachMissingFieldThenCreatesTheLeaveWithItsDocuments()
        {
            using (var app = Absences())
            {
                // The fields are checked in order: From date, then To date, then Type. Each dialog
                // has to be dismissed with "dialog OK" before the next step.
                Assert.Contains("Please select From date", app.Run("tap applyLeaveButton", "tap applyButton"));
                // The date command takes yyyy-MM-dd, while the form shows the date as dd-MM-yyyy.
                Assert.Contains("Please select To date", app.Run("dialog OK", "tap fromDate", "date " + Year + "-09-07", "tap applyButton"));
                Assert.Contains("Please select Type", app.Run("dialog OK", "tap toDate", "date " + Year + "-09-08", "tap applyButton"));
                // The type picker lists the types in this order, so item 2 below chooses Training.
                Assert.Contains("[0] Holiday\n    [1] Sick leave\n    [2] Training\n", app.Run("dialog OK", "tap type", "screen"));
                // The camera attaches the 3-wide picture and the gallery the 5-wide one. Tapping
                // documentName opens the first document, the 3x2 bitmap.
                var viewed = app.Run("item im__select_list__list_view 2", "tap fromTime", "time 09:30", "type reason Conference",
                    "tap cameraButton", "dialog Camera", "camera " + Picture(3), "tap cameraButton", "dialog Choose from gallery",
                    "pick " + Picture(5), "tap documentName", "screen");
                Assert.Contains("imageView ImageView image bitmap 3x2", viewed);
                // Going back keeps the form's values. documentRemove takes away the camera
                // picture, which is why the leave's only page later is 5x2.
                var form = app.Run("back", "tap documentRemove", "screen");
                Assert.Contains("fromTime UICustomEditText \"09:30\"", form);
                Assert.Contains("type UICustomEditText \"Training\"", form);
                // Exactly one document line is left on the form.
                Assert.Single(form.Split('\n'), l => l.Contains("documentName"));

                var applied = app.Run("tap applyButton", "screen");
                var document = app.Run("rowtap absenseListView 3 itemAbsenceViewDocumentLabel", "screen");

                // On success a toast shows, the form closes, and the list shows the new leave as
                // row 3 with status Requested.
                Assert.Contains("toast: Leave applied successfully\nscreen closed: NewLeaveActivity", applied);
                Assert.Contains("[3] Type : | Training | Status : | Requested | From : | 07-09-" + Year, applied);
                Assert.Contains("IVManual ImageView image bitmap 5x2\n  pageNumber UITextView \"1\\1\"", document);
            }
        }

        [Fact]
        public void Rotation_KeepsAbsencesYearAndListLeaveInfoAndTheNewLeavesFieldsAndDocuments()
        {
            using (var app = Absences())
            {
                // Rotating recreates the screen, and the deleted row stays gone from the rebuilt
                // list.
                var deleted = app.Run("rowtap absenseListView 2 itemAbsenceDeleteImageView", "rotate", "screen");
                // The applied year survives rotation, both in filterText and as the checked box
                // when the popup is reopened.
                var absences = app.Run("tap filterLayout", "tap checkBox5", "tap applyFilterButton", "rotate", "tap filterLayout", "screen");
                // Leave info opened after the filter change shows last year's figures, and they
                // are still there after rotating.
                var info = app.Run("tap closePopup", "tap leaveInfoButton", "rotate", "screen");
                var form = app.Run("back", "tap applyLeaveButton", "tap fromDate", "date " + Year + "-10-01", "tap toDate", "date " + Year + "-10-02",
                    "tap type", "item im__select_list__list_view 0", "type reason Wedding", "tap cameraButton", "dialog Camera", "camera " + Picture(3), "rotate", "screen");

                Assert.Contains("[1] Type : | Sick leave", deleted);
                Assert.DoesNotContain("Family visit", deleted);
                Assert.Contains("filterText TextView \"" + (Year - 1) + "\"", absences);
                Assert.Contains("checkBox5 FilterCheckbox \"" + (Year - 1) + "\" checked", absences);
                Assert.Contains("[1] Type : | Training", absences);
                Assert.Contains("[0] Holidays | 25\n", info);
                Assert.Contains("[4] Training | 0.5\n", info);
                Assert.Contains("toDate UICustomEditText \"02-10-" + Year + "\"", form);
                Assert.Contains("type UICustomEditText \"Holiday\"", form);
                Assert.Contains("reason EditText \"Wedding\"", form);
                // The attached picture is listed under a numbered display name, not under its file
                // name.
                Assert.Contains("documentName TextView \"Northwind Staff_1\"", form);
                // A rotation while the camera is open: the picture still reaches the recreated screen.
                var again = app.Run("tap cameraButton", "dialog Camera", "rotate", "camera " + Picture(5), "screen");
                Assert.DoesNotContain("error", again);
                // Splitting on a marker gives one more piece than the marker's count, so 2 here
                // means both pictures are on the form, including the one taken during rotation.
                Assert.Equal(2, again.Split("documentName TextView").Length - 1);
                // The form still submits after two rotations.
                Assert.Contains("toast: Leave applied successfully", app.Run("tap applyButton"));
            }
        }

        [Fact]
        public async Task AbsencesView_SearchesTheLoadedYearAndDeletesByTheShownRow()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                // The search text is set while no leaves are loaded, so the list starts empty.
                var vm = new AbsencesView { SearchText = "flu" };
                Assert.Empty(vm.Leaves);
                // SetLeaves applies the current search at once. "flu" matches the description
                // "FLU" regardless of case, but not the type text "Sick", so only record 2
                // remains.
                vm.SetLeaves(new List<GetUserLeavesResource> { new GetUserLeavesResource { RecordId = 1, LeaveCdText = "Sick" }, new GetUserLeavesResource { RecordId = 2, Descr = "FLU" } });
                Assert.Equal(2, Assert.Single(vm.Leaves).RecordId);

                // This replaces the hand-set list with the server's leaves.
                await vm.LoadLeaves();
                // "T" matches "Ski trip" and "Family visit" regardless of case. No field of the
                // flu leave contains a t.
                vm.SearchText = "T";
                Assert.Equal(new[] { "Ski trip", "Family visit" }, vm.Leaves.Select(l => l.Descr));
                // The index counts rows in the searched list. Index 0 is the approved ski trip,
                // which is refused with a dialog.
                Assert.False((await vm.DeleteItem(0)).Result);
                Assert.Contains("This leave can no longer be deleted", app.Run("screen", "dialog OK"));
                // Index 1 is the family visit in the searched list, although it is row 2 in the
                // full list.
                Assert.True((await vm.DeleteItem(1)).Result);
                vm.SearchText = "";

                Assert.Equal(new[] { "Ski trip", "Flu" }, vm.Leaves.Select(l => l.Descr));
                Assert.DoesNotContain((await Api.GetUserLeaves(Year)).Response, l => l.Descr == "Family visit");
            }
        }

        [Fact]
        public async Task NewLeaveView_SendsTheTypeCodeMidnightWithoutATimeAndEachDocumentAsBase64()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                var picture = Picture(3);
                var vm = new NewLeaveView();
                // The dates are dd-MM-yyyy strings. No FromTime is set, while ToTime is.
                vm.PageData.FromDate = "03-11-" + Year;
                vm.PageData.ToDate = "04-11-" + Year;
                vm.PageData.ToTime = "13:15";
                vm.PageData.LeaveType = "Sick leave";
                // A type name without its code counts as no type, so the apply is refused.
                Assert.False((await vm.ApplyForLeave()).Result);
                Assert.Contains("Please select Type", app.Run("screen", "dialog OK"));

                // The code, not the name, is what the server receives as LeaveCd.
                vm.PageData.LeaveTypeCode = "SICK";
                vm.Documents.Add(new DocumentViewModel { DocumentPath = picture });
                Assert.True((await vm.ApplyForLeave()).Result);

                // Single also asserts that this is the only leave of the year starting in
                // November.
                var leave = (await Api.GetUserLeaves(Year)).Response.Single(l => l.StartDateTime.Month == 11);
                var attachment = Assert.Single((await Api.GetAttachments(leave.RecordId)).Response);
                // Without a FromTime the start falls at midnight. The ToTime of 13:15 is joined to
                // the ToDate.
                Assert.Equal(new DateTime(Year, 11, 3), leave.StartDateTime);
                Assert.Equal(new DateTime(Year, 11, 4, 13, 15, 0), leave.StopDateTime);
                Assert.Equal("SICK", leave.LeaveCd);
                // The attachment carries the file name without its folder, and the file's bytes as
                // Base64.
                Assert.Equal(Path.GetFileName(picture), attachment.FileName);
                Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(picture)), attachment.FileContent);
            }
        }
    }
}
