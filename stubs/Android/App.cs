// Stand-in for Android.App: the application, activities, services, dialogs and notifications,
// held by the device (Android.StandIn.Device) and shown on its screen.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
        public bool AutoVerify { get; set; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    public class Application : ContextWrapper
    {
        public static Context Context { get; internal set; }

        public Application() { }

        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

        public virtual void OnCreate() { }
    }

    public class Service : ContextWrapper
    {
    }

    public class Activity : ContextWrapper
    {
        internal View Content;
        internal bool Resumed;
        Window window;

        public Intent Intent { get; internal set; }
        public Application Application => (Application)Application.Context;
        public bool IsFinishing { get; internal set; }
        public Window Window => window ?? (window = new Window(this));
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        public virtual void OnConfigurationChanged(Content.Res.Configuration newConfig) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // In this stub every key returns true and Back finishes the activity at once on key
            // down; on Android, Back finishes through OnBackPressed when the key is released, and
            // unhandled keys return false.
            if (keyCode == Keycode.Back) Finish();
            return true;
        }

        public void SetContentView(int layoutResID)
        {
            Content = LayoutInflater.Inflate(layoutResID, null);
            Window.Decor.RemoveAllViews();
            Window.Decor.AddView(Content);
        }

        public T FindViewById<T>(int id) where T : View { return Window.DecorView.FindViewById<T>(id); }
        public View FindViewById(int id) { return Window.DecorView.FindViewById(id); }

        /// <summary>
        /// This stub always queues the action through Device.Post, whereas Android runs it at once
        /// when already on the UI thread.
        /// </summary>
        public void RunOnUiThread(Action action) { Device.Post(action); }

        public virtual void Finish() { Device.Finish(this); }
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal string Title, Message;
        internal bool Cancelable = true;
        protected readonly Context context;

        public Dialog(Context context) { this.context = context; }

        public bool IsShowing { get; private set; }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        /// <summary>
        /// Ignored in this stub, unlike Android, where a touch outside the dialog then cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetTitle(string title) { Title = title; }
        public virtual void SetMessage(string message) { Message = message; }

        public void Show()
        {
            lock (Device.Gate) { if (!IsShowing) Device.Dialogs.Add(this); }
            IsShowing = true;
        }

        public void Dismiss()
        {
            lock (Device.Gate) Device.Dialogs.Remove(this);
            IsShowing = false;
        }

        public void Cancel() { Dismiss(); }
    }

    public class AlertDialog : Dialog
    {
        internal readonly List<Tuple<int, string, EventHandler<DialogClickEventArgs>>> Buttons = new List<Tuple<int, string, EventHandler<DialogClickEventArgs>>>();
        internal string[] Items;
        internal int Checked;
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        internal int Icon;

        protected AlertDialog(Context context) : base(context) { }

        public void SetIcon(int iconId) { Icon = iconId; }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { Buttons.Add(Tuple.Create(-1, text, handler)); }
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) { Buttons.Add(Tuple.Create(-2, text, handler)); }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton2(text, handler); return this; }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Items = items;
                dialog.Checked = checkedItem;
                dialog.ItemHandler = handler;
                return this;
            }

            public AlertDialog Create() { return dialog; }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
    }

    public enum NotificationImportance { High = 4 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { }
        public string Description { get; set; }
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;
        internal PendingIntent ContentIntent;
        internal bool AutoCancel;
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void CancelAll() { lock (Device.Gate) Device.Notifications.Clear(); }
        /// <summary>
        /// Does nothing in this stub; Android registers the channel so that notifications can use
        /// it.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) { }
    }

    public enum PendingIntentFlags { None = 0 }

    public class PendingIntent : Java.Lang.Object
    {
        internal Intent Intent;

        /// <summary>
        /// This stub always makes a new PendingIntent and ignores requestCode and flags, which
        /// Android uses to match and reuse existing ones.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent { Intent = intent };
        }
    }
}
