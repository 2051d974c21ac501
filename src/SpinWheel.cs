using UnityEngine;
using SA.Android.SupportV4.App;
using SA.Android.App;
using System;




public class SpinWheel : MonoBehaviour
{
    double DailytimeDiference;

    //the wait between two notifications in milisecond
    public float msToWait = 8640000f;

    void Awake()
    {
        
    }

    void Start()
    {
        //notifications are scheduled only once
        if (PlayerPrefs.GetInt("PushRewardNotify") == 0)
        {
            
            // The flag is set before scheduling, and a missing key reads as 0, so only the first
            // run schedules.
            PlayerPrefs.SetInt("PushRewardNotify", 1);//here we use preferences to remember that the notifications were scheduled
            // With msToWait 8640000 ms the step is 8640 seconds, so notification i fires at i *
            // 8640 s and the tenth at 86400 s. msToWait is public, so the Inspector value wins.
            sendNotifications((int)msToWait, 10, 1);//scheduling 10 notifications
            PlayerPrefs.Save();

        }
    }//END OF START()

    void Update()
    {

    }//END OF UPDATE()

    void OnEnable()
    {

    }//END OF ONENABLE()

    //sending notification to player
    private void sendNotifications(int waitDuration, int repeatIndex, int notifIncrementId)
    {

        // Integer division drops the remainder, so 1500 ms becomes 1 second.
        int seconds = waitDuration / 1000;//converting the ms to seconds
        for (int i = 1; i <= repeatIndex; i++)
        {
            //building notification
            AN_NotificationCompat.Builder n = new AN_NotificationCompat.Builder();
            n.SetContentText("TADAAAAA");
            n.SetContentTitle(ProductInfo.gameName);
            n.SetSmallIcon("small_icon");
            n.SetDefaults(-1);


            //AN_AlarmNotificationTrigger: fires the notification after the given delay
            AN_AlarmNotificationTrigger trigger = new AN_AlarmNotificationTrigger();
            // Each delay counts from scheduling time, not from the previous notification.
            trigger.SetDate(TimeSpan.FromSeconds(i * seconds));


            //AN_NotificationRequest: the notification with its id and trigger

            AN_NotificationRequest request = new AN_NotificationRequest(i + notifIncrementId, n, trigger);



            // Ids run from notifIncrementId + 1 to notifIncrementId + repeatIndex, 2 to 11 for the
            // call in Start.
            AN_NotificationManager.Schedule(request);
        }
    }//END OF SENDNOTIFICAION()


    private void cancelNotifications(int repeatIndex, int notifIncrementId)
    {
        //this is used to cancel notificaiton if nedded
        for (int i = 1; i <= repeatIndex; i++)
        {
            // Cancels only the ids scheduled with the same repeatIndex and notifIncrementId.
            AN_NotificationManager.Unschedule(i + notifIncrementId);

        }

    }//END OF CNACELNOTIFICAIOTN()
}//END OF SPIN_WHEEL
