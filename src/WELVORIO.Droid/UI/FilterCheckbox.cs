/*
 * A check image with a caption; a tap raises FieldClicked with the checkbox as sender, and the
 * screen decides what IsCheck becomes.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace WELVORIO.Droid.UI
{
    public class FilterCheckbox : LinearLayout
    {
        private ImageView _image;
        private TextView _label;
        /// <summary>
        /// Only the IsCheck setter writes this, and it swaps the image in the same step, so the
        /// state and the picture stay in step.
        /// </summary>
        private bool _isCheck;

        public event EventHandler FieldClicked;

        public FilterCheckbox(Context context) : base(context)
        {
            // Both constructors build the same children in code; the one taking attrs is the one
            // Android uses when the view is inflated from a layout.
            Load();
        }

        public FilterCheckbox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Load();
        }

        public string Text
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        public bool IsCheck
        {
            get => _isCheck;
            set
            {
                _isCheck = value;
                _image.SetImageResource(value ? Resource.Drawable.check_box_checked : Resource.Drawable.check_box);
            }
        }

        private void Load()
        {
            Orientation = Orientation.Horizontal;
            _image = new ImageView(Context);
            _label = new TextView(Context);
            AddView(_image);
            AddView(_label);
            // Must come after the image view exists, since the setter draws into it; it gives a
            // new checkbox the unchecked image.
            IsCheck = false;
            Click += (sender, args) => FieldClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
