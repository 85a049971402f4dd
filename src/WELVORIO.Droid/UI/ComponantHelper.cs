/*
 * Small view helpers: images from a file or from base64, and date and time pickers that write
 * the picked value into a field.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Widget;
using WELVORIO.Utilities;

namespace WELVORIO.Droid.UI
{
    public static class ComponantHelper
    {
        public static void SetImageFromUrl(this ImageView imageView, string path)
        {
            imageView.SetImageBitmap(BitmapFactory.DecodeFile(path));
        }

        public static void SetImageFromBase64(this ImageView imageView, string base64)
        {
            var bytes = Convert.FromBase64String(base64);
            imageView.SetImageBitmap(BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// A tap on the field opens a date picker at today; the picked date is written as the app's
        /// date text. allowTyping says whether the field also takes typed text.
        /// </summary>
        public static void InitializeDatePicker(Activity activity, UICustomEditText field, bool allowTyping)
        {
            field.SetEnabled(allowTyping);
            field.FieldClicked += (sender, args) =>
            {
                var today = DateTime.Today;
                new DatePickerDialog(activity, (s, e) => field.Text = e.Date.ToAppDateString(), today.Year, today.Month - 1, today.Day).Show();
            };
        }

        public static void InitializeTimePicker(Activity activity, UICustomEditText field)
        {
            field.FieldClicked += (sender, args) =>
            {
                var now = DateTime.Now;
                new TimePickerDialog(activity, (s, e) => field.Text = $"{e.HourOfDay:00}:{e.Minute:00}", now.Hour, now.Minute, true).Show();
            };
        }
    }
}
