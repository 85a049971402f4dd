/*
 * A TextView that draws its text in the font asset named by the FontName string resource. All five
 * constructors, including the JNI handle one used when wrapping an existing Java view, call Load.
 * Load carries over the style of the current typeface, such as italic, or uses normal if there is
 * none. Any exception during loading leaves the default font in place.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using System;

namespace WELVORIO.Droid.UI
{
    public class UITextView : TextView
    {
        public UITextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Load();
        }

        public UITextView(Context context) : base(context)
        {
            Load();
        }

        public UITextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Load();
        }

        public UITextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Load();
        }

        public UITextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Load();
        }

        private void Load()
        {
            try
            {
                var tf = Typeface.CreateFromAsset(Context.Assets, Resources.GetString(Resource.String.FontName));
                var typefaceStyle = TypefaceStyle.Normal;
                // Keeping the existing style lets bold or italic set in layout XML survive the
                // font change.
                if (Typeface != null)
                {
                    typefaceStyle = Typeface.Style;
                }

                SetTypeface(tf, typefaceStyle);
            }
            catch (Exception)
            {
            }
        }
    }
}
