/*
 * A text field with an icon on its right, built in code. Pickers use it: a tap on the field,
 * the text or the icon raises FieldClicked, and SetEnabled decides whether it takes typing.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace WELVORIO.Droid.UI
{
    public class UICustomEditText : LinearLayout
    {
        private EditText _editText;
        private ImageView _icon;

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler FieldClicked;

        public UICustomEditText(Context context) : base(context)
        {
            Load();
        }

        public UICustomEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Load();
        }

        public string Text
        {
            get => _editText.Text;
            set => _editText.Text = value;
        }

        public void SetRighticon(int resourceId)
        {
            // Until this is called, the icon view has no image.
            _icon.SetImageResource(resourceId);
        }

        public void SetEnabled(bool enabled)
        {
            // Only focus is switched, so the field stays clickable: with typing off, a tap raises
            // FieldClicked instead of bringing up the keyboard.
            _editText.Focusable = enabled;
            _editText.FocusableInTouchMode = enabled;
        }

        private void Load()
        {
            Orientation = Orientation.Horizontal;
            _editText = new EditText(Context);
            _icon = new ImageView(Context);
            // Width 0 with weight 1 gives the text field all the width the icon leaves.
            AddView(_editText, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f));
            AddView(_icon, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
            // Relays the inner field's changes with this control as sender, so subscribers see the
            // compound view, not its inner EditText.
            _editText.TextChanged += (sender, args) => TextChanged?.Invoke(this, args);
            // The container, the text and the icon share one handler, so a tap on any of them
            // raises FieldClicked with this control as sender.
            Click += OnClick;
            _editText.Click += OnClick;
            _icon.Click += OnClick;
        }

        private void OnClick(object sender, EventArgs eventArgs)
        {
            FieldClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
