/* Stands in for the Xamarin Firebase bindings (Firebase, Firebase.Iid, Firebase.Messaging); the
   console's "token" and "push" commands call the app's services. */
using Android.App;
using Android.Content;
using AndroidHost;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        private FirebaseApp()
        {
        }

        public static FirebaseApp InitializeApp(Context context) => new FirebaseApp();
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>The push token last given with the console's "token" command; null before.</summary>
        public string Token => Device.Require().PushToken;
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification _notification;

        internal RemoteMessage(string title, string body)
        {
            _notification = title == null ? null : new Notification(title, body);
        }

        public Notification GetNotification() => _notification;

        public class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }

            public string Body { get; }
        }
    }
}
