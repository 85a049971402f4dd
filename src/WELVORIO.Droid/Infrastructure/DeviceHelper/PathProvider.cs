/*
 * The app's folders on the device (images and logs), under its files folder, made when missing.
 */
using System.IO;
using Android.App;
using WELVORIO.Utilities;

namespace WELVORIO.Droid.Infrastructure.DeviceHelper
{
    public class PathProvider : IPathProvider
    {
        public string AppImageFolderPath => Folder("Images");
        public string LogFolderPath => Folder("Logs");

        private static string Folder(string name)
        {
            var path = Path.Combine(Application.Context.FilesDir.AbsolutePath, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
