/*
 * One attached document in the new leave screen: its name (tap to view it) and a remove button.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using WELVORIO.Models;

namespace WELVORIO.Droid.UI
{
    public class DocumentCell : LinearLayout
    {
        public event EventHandler ButtonClicked;

        /// <summary>
        /// Raised with the document itself as sender.
        /// </summary>
        public event EventHandler EditTextClick;

        public DocumentCell(Context context, DocumentViewModel document) : base(context)
        {
            var name = new TextView(context) { Id = Resource.Id.documentName, Text = document.DocumentName };
            var remove = new ImageView(context) { Id = Resource.Id.documentRemove };
            remove.SetImageResource(Resource.Drawable.delete);
            name.Click += (sender, args) => EditTextClick?.Invoke(document, EventArgs.Empty);
            remove.Click += (sender, args) => ButtonClicked?.Invoke(this, EventArgs.Empty);
            AddView(name, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f));
            AddView(remove);
        }
    }
}
