/*
 * View model for the user's news list. LoadNews replaces News with the server's items. NewsRead
 * sets an item's read flag on the server and then in the local list, and DeleteNews deletes it on
 * the server and then removes it locally. Local changes happen only after the server reports
 * success; otherwise the server's message is shown in a dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Models;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class NewsView : BaseView
    {
        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public List<UserNewsResource> News { get; set; }

        public event Delegates.NotifyChanges NotifyChanged;

        public NewsView()
        {
            News = new List<UserNewsResource>();
        }

        public async Task LoadNews()
        {
            await ExceptionHandler(async response =>
                 {
                     var news = await WELVORIOApiService.GetUserNews();
                     if (news.IsSuccess)
                     {
                         // Cleared and refilled in place, so the News reference held by the screen
                         // stays the same.
                         News.Clear();
                         News.AddRange(news.Response);
                         NotifyChanged?.Invoke();
                     }
                     else
                     {
                         ShowMessage(news.ErrorMessage);
                     }

                     return true;
                 }, "NewsView", "LoadNews");
        }

        public async Task<WELVORIOResponse<bool>> NewsRead(int newsId, bool isRead)
        {
            return await ExceptionHandler(async response =>
             {
                 var resource = await WELVORIOApiService.SetNewsAsRead(newsId, isRead);

                 if (resource.IsSuccess)
                 {
                    // First throws when newsId is not in News, and ExceptionHandler then shows the
                    // crash message even though the server call succeeded. No NotifyChanged is
                    // raised for a read-flag change.
                    News.First(j => j.RecordId == newsId).ReadYN = isRead;
                 }
                 else
                 {
                     ShowMessage(resource.ErrorMessage);
                 }
                 return resource.IsSuccess;
             }, nameof(NewsView), "LoadNews");
        }

        public async Task<WELVORIOResponse<bool>> DeleteNews(int newsId)
        {
            return await ExceptionHandler(async response =>
             {
                 var resource = await WELVORIOApiService.DeleteNews(newsId);

                 if (resource.IsSuccess)
                 {
                    // The same lookup as in NewsRead: a missing id throws after the server delete
                    // has already succeeded.
                    var n = News.First(j => j.RecordId == newsId);
                    News.Remove(n);
                     NotifyChanged?.Invoke();
                 }
                 else
                 {
                     ShowMessage(resource.ErrorMessage);
                 }
                 return resource.IsSuccess;
             }, nameof(NewsView), nameof(NewsView.DeleteNews));
        }
    }
}
