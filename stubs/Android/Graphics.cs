/* Stands in for Xamarin.Android's Android.Graphics (Color, Bitmap, BitmapFactory, Typeface),
   Android.Graphics.Drawables, Android.Media, Android.Net and Android.Provider. */
using System;
using System.IO;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using AndroidHost;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }

        public override string ToString() => $"#{R:X2}{G:X2}{B:X2}";
    }

    /// <summary>
    /// Holds only a width and a height in this stub, with no pixel data, unlike Android's Bitmap,
    /// which holds the decoded pixels.
    /// </summary>
    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    /// <summary>Reads the size of PNG, JPEG, GIF and BMP images; anything else decodes to null, as on Android.</summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeFile(string pathName)
        {
            if (!File.Exists(pathName))
            {
                return null;
            }
            var data = File.ReadAllBytes(pathName);
            return DecodeByteArray(data, 0, data.Length);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var d = data.AsSpan(offset, length).ToArray();
            int Be16(int i) => d[i] << 8 | d[i + 1];
            int Le16(int i) => d[i] | d[i + 1] << 8;
            int Be32(int i) => Be16(i) << 16 | Be16(i + 2);
            int Le32(int i) => Le16(i) | Le16(i + 2) << 16;

            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                return new Bitmap(Be32(16), Be32(20));
            }
            if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
            {
                return new Bitmap(Le16(6), Le16(8));
            }
            if (d.Length >= 26 && d[0] == 'B' && d[1] == 'M')
            {
                return new Bitmap(Le32(18), Math.Abs(Le32(22)));
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                // Walks the JPEG segments to the first start-of-frame marker, which holds the size.
                for (var i = 2; i + 9 < d.Length && d[i] == 0xFF;)
                {
                    var marker = d[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        return new Bitmap(Be16(i + 7), Be16(i + 5));
                    }
                    i += 2 + Be16(i + 2);
                }
            }
            return null;
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface()
        {
        }

        public TypefaceStyle Style { get; private set; }

        /// <summary>
        /// Checks only that the file exists under the asset manager's root and reads no font data,
        /// unlike Android, which loads the font from the asset.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            if (!File.Exists(Path.Combine(mgr.Root, path)))
            {
                throw new Java.Lang.Exception("Font asset not found " + path);
            }
            return new Typeface();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}

namespace Android.Media
{
    [Flags]
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4,
    }

    public class RingtoneManager : Java.Lang.Object
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) =>
            Android.Net.Uri.Parse("content://settings/system/" + type.ToString().ToLowerInvariant() + "_sound");
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, IParcelable
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        /// <summary>The path after the scheme and authority, e.g. "/data/a.png" for "file:///data/a.png".</summary>
        public string Path
        {
            get
            {
                var start = _text.IndexOf("://", StringComparison.Ordinal);
                var rest = start < 0 ? _text : _text.Substring(start + 3);
                var slash = rest.IndexOf('/');
                return slash < 0 ? "" : rest.Substring(slash);
            }
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public override string ToString() => _text;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Always true in this stub, which shows a missing network by giving a null
        /// ActiveNetworkInfo instead; Android's NetworkInfo reports its own connection state.
        /// </summary>
        public bool IsConnected => true;
    }

    /// <summary>Reports the device's network, which the console's "network on|off" switches.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => Device.Require().NetworkOn ? new NetworkInfo() : null;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// Knows only android_id, and any other name gives null in this stub, while Android
            /// looks up the named secure setting.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? Device.Require().AndroidId : null;
        }
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }

        public static class MediaColumns
        {
            public const string Data = "_data";
        }
    }
}
