/*
 * Backs the new leave screen: PageData holds the form's fields and Documents the files picked for
 * it. ApplyForLeave checks the required fields, turns the picker text into dates, reads each
 * document file into base64 and sends the leave and its attachments in one call. A toast marks
 * success, while a missing field or a server error shows its message and yields false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Requests;
using WELVORIO.Models;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class NewLeaveView : BaseView
    {
        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        [Inject]
        public IPathProvider PathProvider { get; set; }

        private NewLeaveViewModel _pageData;

        public NewLeaveViewModel PageData
        {
            get { return _pageData; }
            set { Set(ref _pageData, value); }
        }

        /// <summary>
        /// Each entry's DocumentPath must still name a readable file when ApplyForLeave runs, since
        /// the file is read only then.
        /// </summary>
        public List<DocumentViewModel> Documents { get; set; }

        /// <summary>
        /// Where photos taken for the request are stored.
        /// </summary>
        public string DocumentFolder => PathProvider.AppImageFolderPath;

        public NewLeaveView()
        {
            PageData = new NewLeaveViewModel();
            Documents = new List<DocumentViewModel>();
        }

        /// <summary>
        /// From date, to date and leave type are required. Dates and times are read in the format
        /// the pickers write (dd-MM-yyyy and HH:mm; no time is midnight), and every document is
        /// sent as a base64 attachment.
        /// </summary>
        public async Task<WELVORIOResponse<bool>> ApplyForLeave()
        {
            return await ExceptionHandler(async response =>
            {
                // The checks stop at the first missing field, so one message shows at a time and
                // nothing is sent.
                if (string.IsNullOrEmpty(_pageData.FromDate))
                {
                    ShowMessage(CommonDI.Language.PleaseEnterFromDate);
                    return false;
                }

                if (string.IsNullOrEmpty(_pageData.ToDate))
                {
                    ShowMessage(CommonDI.Language.PleaseEnterToDate);
                    return false;
                }

                if (string.IsNullOrEmpty(_pageData.LeaveTypeCode))
                {
                    ShowMessage(CommonDI.Language.PleaseSelectLeaveType);
                    return false;
                }

                // Times are optional: an empty FromTime starts the leave at midnight, and a ToTime
                // of 17:30 ends it at 17:30 on ToDate. The order of the two dates is not checked
                // here.
                var leave = new NewLeaveRequest
                {
                    StartDateTime = ToDateTime(_pageData.FromDate, _pageData.FromTime),
                    StopDateTime = ToDateTime(_pageData.ToDate, _pageData.ToTime),
                    LeaveCd = _pageData.LeaveTypeCode,
                    Descr = _pageData.Reason
                };
                // Every file is read whole and encoded before the call, so a missing file throws
                // here, before anything is sent.
                var attachments = Documents.Select(j => new LeaveAttachmentRequest
                {
                    FileName = Path.GetFileName(j.DocumentPath),
                    FileContent = Convert.ToBase64String(File.ReadAllBytes(j.DocumentPath))
                }).ToList();

                var resource = await WELVORIOApiService.NewLeave(leave, attachments);
                if (!resource.IsSuccess)
                {
                    ShowMessage(resource.ErrorMessage);
                    return false;
                }

                DialogService.ToastMessage(CommonDI.Language.LeaveApplySuccessfully);
                return true;
            }, nameof(NewLeaveView), nameof(ApplyForLeave));
        }

        private static DateTime ToDateTime(string date, string time)
        {
            // ParseExact throws on any other shape, such as a day written as 7 instead of 07, or a
            // date without its year.
            return DateTime.ParseExact(date + " " + (string.IsNullOrEmpty(time) ? "00:00" : time),
                "dd-MM-yyyy HH:mm", CultureInfo.InvariantCulture);
        }
    }
}
