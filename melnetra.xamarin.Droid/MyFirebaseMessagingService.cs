/*
 * Receives Firebase messages and turns each data payload into a system notification. Every payload
 * pair is copied as an intent extra for MenuActivity, or the tap opens LoginActivity when
 * Util.IsInsideAPP is false. Notification ids come from a counter kept in default shared
 * preferences. Refreshed tokens are stored in Util.DeviceToken for later registration.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Firebase.Messaging;
using Android.App;
using Android.Content;
using Android.OS;
using ME.Leolin.Shortcutbadger;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Media;
using melnetra.xamarin.Droid.Controllers;
using melnetra.xamarin.ViewModels;
using Android.Util;

namespace melnetra.xamarin.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        public class getNotificationID
        {
            public static string PREFERENCE_LAST_NOTIF_ID = "PREFERENCE_LAST_NOTIF_ID";
            /// <summary>
            /// Returns the last stored id plus one and saves it back, so the first call returns 1
            /// and a stored 41 gives 42. Reaching int.MaxValue wraps the id to 0. Apply writes the
            /// new value asynchronously.
            /// </summary>
            public static int getNextNotifId(Context context)
            {
                var prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(context);
                int id = prefs.GetInt(PREFERENCE_LAST_NOTIF_ID, 0) + 1;
                if (id == int.MaxValue) id = 0;
                prefs.Edit().PutInt(PREFERENCE_LAST_NOTIF_ID, id).Apply();
                return id;
            }
        }

        const string TAG = "MyFirebaseMsgService";

        public override void OnNewToken(string token)
        {
            Log.Debug(TAG, "Refreshed token: " + token);
            SendRegistrationToServer(token);
        }

        void SendRegistrationToServer(string token)
        {
            // MenuActivity.RegisterDeviceToken later sends this token along with the device
            // details.
            Util.DeviceToken = token;
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            SendNotification(message.Data);
        }

        void SendNotification(IDictionary<string, string> data)
        {
            int notifyId = getNotificationID.getNextNotifId(this);

            // With ClearTop, a MenuActivity already in the task is brought forward and the
            // activities above it are closed.
            var intent = new Intent(this, typeof(MenuActivity));
            intent.AddFlags(ActivityFlags.ClearTop);

            foreach (var key in data.Keys)
            {
                intent.PutExtra(key, data[key]);
            }

            // Each notification uses its own request code. Without it, intents that differ only in
            // extras would share one PendingIntent, and a tap could show another message's data.
            var pendingIntent = PendingIntent.GetActivity(this, notifyId, intent, 0);

            var actionParam = intent.GetStringExtra("service");

            // The payload must hold a numeric "badge" value; a missing or non-numeric value makes
            // int.Parse throw, and no notification is shown.
            ShortcutBadger.ApplyCount(this, int.Parse(intent.GetStringExtra("badge")));

            if (!Util.IsInsideAPP)
            {
                // The replacement intent carries none of the payload extras.
                pendingIntent = PendingIntent.GetActivity(this, notifyId, new Intent(this, typeof(LoginActivity)), 0);
            }

            // The channel must exist before notifying on Android 8 and later, and its id must
            // match the "melnetra.xamarin.Droid" id passed to the builder.
            CreateNotificationChannel();

            var notificationBuilder = new NotificationCompat.Builder(this, "melnetra.xamarin.Droid")
                .SetSmallIcon(Resource.Mipmap.icon)
                .SetContentTitle(intent.GetStringExtra("title"))
                .SetContentText(intent.GetStringExtra("body"))
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManagerCompat.From(this);
            notificationManager.Notify(notifyId, notificationBuilder
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .Build());
        }

        void CreateNotificationChannel()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            string id = "melnetra.xamarin.Droid";
            string name = Resources.GetString(Resource.String.TYGmessage);
            string description = "tygapp notification";
            // Creating a channel whose id already exists does not make a duplicate. It only
            // updates the channel's name and description.
            var channel = new NotificationChannel(id, name, NotificationImportance.High)
            {
                Description = description
            };

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);

            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
