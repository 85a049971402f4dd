/*
 * Marks one news item as read or unread on the server and shows the server's message in a dialog
 * when that fails. The result carries whether the server call succeeded; no local list is updated
 * here.
 */
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.Models;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class NewsDetailView : BaseView
    {
        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public NewsDetailView()
        {
        }

        public async Task<WELVORIOResponse<bool>> NewsRead(int newsId, bool isRead)
        {
            return await ExceptionHandler(async response =>
            {
                var resource = await WELVORIOApiService.SetNewsAsRead(newsId, isRead);

                if (!resource.IsSuccess)
                {
                    ShowMessage(resource.ErrorMessage);
                }
                return resource.IsSuccess;
            }, nameof(NewsDetailView), nameof(NewsRead));
        }
    }
}
