// Stand-in for Android.Views: views keep their state and raise Click / Touch when the device
// delivers a tap; LayoutInflater builds them from the app's Resources/layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum Keycode { Back = 4 }

    public enum MotionEventActions { Down = 0, Up = 1 }

    [Flags]
    public enum WindowManagerFlags { DrawsSystemBarBackgrounds = int.MinValue }

    public class KeyEvent : Java.Lang.Object
    {
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action) { Action = action; }
        public MotionEventActions Action { get; }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class View : Java.Lang.Object
    {
        internal int Background;
        internal ViewGroup Parent;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        public bool IsFocused => Device.Focused == this;
        /// <summary>
        /// A new Binder on every read, never null; Android gives null while the view is not
        /// attached to a window, and here HideSoftInputFromWindow therefore still succeeds.
        /// </summary>
        public IBinder WindowToken => new Binder();
        public View RootView => Parent == null ? this : Parent.RootView;

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;

        internal bool Clickable => Click != null;
        internal void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
        internal void DispatchTouch(MotionEventActions action) { Touch?.Invoke(this, new TouchEventArgs(new MotionEvent(action))); }

        /// <summary>
        /// Ignored, unlike SetBackgroundResource below; Android repaints the background.
        /// </summary>
        public void SetBackgroundColor(Graphics.Color color) { }
        public void SetBackgroundResource(int resid) { Background = resid; }

        public View FindViewById(int id) { return Find(id); }
        public T FindViewById<T>(int id) where T : View { return (T)Find(id); }

        internal virtual View Find(int id) { return Id == id ? this : null; }

        public class TouchEventArgs : EventArgs
        {
            internal TouchEventArgs(MotionEvent e) { Event = e; }
            public MotionEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => Children.Count;
        public View GetChildAt(int index) { return Children[index]; }

        public void AddView(View child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        /// <summary>
        /// Removed children keep their Parent, so their RootView still reaches this group; Android
        /// detaches them.
        /// </summary>
        public void RemoveAllViews() { Children.Clear(); }

        internal override View Find(int id)
        {
            return base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }
    }

    public class Window : Java.Lang.Object
    {
        internal readonly ViewGroup Decor;

        internal Window(Context context) { Decor = new ViewGroup(context); }

        public View DecorView => Decor;
        /// <summary>
        /// Window flags and bar colours are ignored here.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetStatusBarColor(Graphics.Color color) { }
        public void SetNavigationBarColor(Graphics.Color color) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater FromContext(Context context) { return new LayoutInflater(context); }

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Device.Inflate(context, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null) return false;
            Device.KeyboardShown = false;
            return true;
        }
    }
}
