/*
 * Backs the attachment viewer: LoadImages fetches the attachments of the leave named by RecordId,
 * puts each one's base64 content into Images and raises NotifyChanged. On a server failure the
 * message is shown and Images keeps what it held.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.Models;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class ViewDocumentView : BaseView
    {
        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        /// <summary>
        /// The base64 contents of the leave's attachments; refilled in place, since the pager
        /// adapter holds this list.
        /// </summary>
        public List<string> Images { get; set; }

        /// <summary>
        /// Must be set before LoadImages, which sends it as is.
        /// </summary>
        public int RecordId { get; set; }

        public event Delegates.NotifyChanges NotifyChanged;

        public ViewDocumentView()
        {
            Images = new List<string>();
        }

        public async Task<WELVORIOResponse<bool>> LoadImages()
        {
            return await ExceptionHandler(async response =>
            {
                var attachments = await WELVORIOApiService.GetAttachments(RecordId);
                if (attachments.IsSuccess)
                {
                    Images.Clear();
                    Images.AddRange(attachments.Response.Select(j => j.FileContent));
                    NotifyChanged?.Invoke();
                }
                else
                {
                    ShowMessage(attachments.ErrorMessage);
                }
                // Reports the server's outcome, unlike the list loaders that return true after a
                // failure.
                return attachments.IsSuccess;
            }, nameof(ViewDocumentView), nameof(LoadImages));
        }
    }
}
