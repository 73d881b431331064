using UnityEngine;

public class NotificationManagerControl : MonoBehaviour
{

    public int typeOfNotificationToSend;

    [Header("Days Variables")]
    public int firstTimeAccess;
    public int yesterdayInGame;
    public int todayInGame;

    public GalleryNotificationsControl galleryNotification;


    /// <summary>
    /// The object is deactivated first, but the rest of Awake still runs in this same call.
    /// </summary>
    void Awake()
    {
        LockNotifications();
        DetectDay();


        // Read after DetectDay, so on a new day this is 0.
        typeOfNotificationToSend = PlayerPrefs.GetInt("TypeOfNotification");
        // Counts up once per launch on the same day: 0 becomes 1 and 1 becomes 2, and the third
        // launch sends the gallery notification.
        if (typeOfNotificationToSend < 2)
        {
            ReceptMessage();
        }
        if (typeOfNotificationToSend == 2)
        {
            // Once the value reaches 2 it stays there, so every later launch that day calls
            // SendNotification again.
            galleryNotification.SendNotification();
        }
    }

    void Start()
    {
    }
    void Update()
    {

    }

    public void ReceptMessage()
    {
        typeOfNotificationToSend++;

        PlayerPrefs.SetInt("TypeOfNotification", typeOfNotificationToSend);

    }
    void DetectDay()
    {
        // A key never written reads as 0, which marks the first launch.
        firstTimeAccess = PlayerPrefs.GetInt("FirstTypeOfNotificationAcces");

        if (firstTimeAccess == 0)
        {
            // The whole date is stored, as days since year 1.
            yesterdayInGame = Utils.Today();
            PlayerPrefs.SetInt("YesterdayInGameNotification", yesterdayInGame);
            PlayerPrefs.SetInt("TypeOfNotification", 0);
        }
        else if (firstTimeAccess == 1)
        {
            yesterdayInGame = PlayerPrefs.GetInt("YesterdayInGameNotification");


            todayInGame = Utils.Today();

            // The whole date is compared, so the same day number in another month resets. A value
            // saved before the whole date was stored is a day of the month (1 to 31) and is
            // compared as one.
            if (yesterdayInGame != todayInGame && yesterdayInGame != System.DateTime.Now.Day)
            {
                PlayerPrefs.SetInt("TypeOfNotification", 0);
                yesterdayInGame = todayInGame;
                PlayerPrefs.SetInt("YesterdayInGameNotification", yesterdayInGame);
            }
            else if (yesterdayInGame == todayInGame)
            {
            }
        }

        PlayerPrefs.SetInt("FirstTypeOfNotificationAcces", 1);
    }
    void LockNotifications()
    {
        gameObject.SetActive(false);
    }

}
