// Stand-in for the Android native plugin's notifications (SA.Android), a device that can't be had
// here: it keeps and prints what is scheduled and unscheduled.
using System;
using System.Collections.Generic;
using SA.Android.SupportV4.App;
using UnityEngine;

namespace SA.Android.SupportV4.App
{
    public class AN_NotificationCompat
    {
        public class Builder
        {
            public string title;
            public string text;

            public void SetContentText(string text)
            {
                this.text = text;
            }

            public void SetContentTitle(string title)
            {
                this.title = title;
            }

            /// <summary>
            /// The icon and defaults are ignored here. The real builder applies them to the posted
            /// notification.
            /// </summary>
            public void SetSmallIcon(string iconName)
            {
            }

            public void SetDefaults(int defaults)
            {
            }
        }
    }
}

namespace SA.Android.App
{
    public class AN_AlarmNotificationTrigger
    {
        public TimeSpan delay;

        public void SetDate(TimeSpan delay)
        {
            this.delay = delay;
        }
    }

    public class AN_NotificationRequest
    {
        public int identifier;
        public AN_NotificationCompat.Builder content;
        public AN_AlarmNotificationTrigger trigger;

        public AN_NotificationRequest(int identifier, AN_NotificationCompat.Builder content, AN_AlarmNotificationTrigger trigger)
        {
            this.identifier = identifier;
            this.content = content;
            this.trigger = trigger;
        }
    }

    public static class AN_NotificationManager
    {
        public static Dictionary<int, AN_NotificationRequest> scheduled = new Dictionary<int, AN_NotificationRequest>();

        public static void Schedule(AN_NotificationRequest request)
        {
            scheduled[request.identifier] = request;
            Debug.Log("Notification scheduled: " + request.identifier + " \"" + request.content.title + "\" \"" + request.content.text + "\" in " + request.trigger.delay);
        }

        public static void Unschedule(int identifier)
        {
            scheduled.Remove(identifier);
            Debug.Log("Notification unscheduled: " + identifier);
        }
    }
}
