// Stand-in for Android.Widget: text, buttons, images, lists and grids with their adapters, toasts.
using System;
using Android.Content;
using Android.StandIn;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        internal Java.Lang.ICharSequence Formatted;

        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";
        public string Hint { get; set; }
        public Text.Method.IMovementMethod MovementMethod { get; set; }

        public Java.Lang.ICharSequence TextFormatted
        {
            // Setting Text later leaves Formatted in place, so this still gives the older
            // formatted value; Android's TextView gives the current text.
            get { return Formatted ?? new Java.Lang.String(Text); }
            set { Formatted = value; Text = value.ToString(); }
        }

        public void SetTextSize(Util.ComplexUnitType unit, float size) { }
        public void SetLines(int lines) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public bool Checked { get; set; }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        internal int Image;

        public ImageView(Context context) : base(context) { }

        public void SetImageResource(int resId) { Image = resId; }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class ScrollView : ViewGroup
    {
        public ScrollView(Context context) : base(context) { }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        /// <summary>
        /// Does nothing here; on Android it tells the attached list or grid to redraw.
        /// </summary>
        public void NotifyDataSetChanged() { }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { return null; }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }

        public BaseAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public long GetItemIdAtPosition(int position) { return Adapter.GetItemId(position); }

        internal void PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, Adapter.GetView(position, null, this), position, Adapter.GetItemId(position)));
        }

        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent; View = view; Position = position; Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class GridView : AdapterView
    {
        public GridView(Context context) : base(context) { }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        string text;

        /// <summary>
        /// The duration is ignored, and Show appends the text to Device.Toasts instead of showing
        /// it on screen for that time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast { text = text }; }

        public void Show() { lock (Device.Gate) Device.Toasts.Add(text); }
    }
}
