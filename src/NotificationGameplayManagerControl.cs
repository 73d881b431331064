/*
 * Schedules at most one local reminder per calendar day, chosen by weekday. Awake calls DetectDay,
 * which clears a sent flag in PlayerPrefs when the stored day differs from today. If the flag is
 * clear, DetectDay then picks a reminder type and sets the flag. CheckLanguage turns that type and
 * the saved language into a title and message, which go to the NotificationTest sender. Reopening
 * on the same day finds the flag set and sends nothing.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NotificationGameplayManagerControl : MonoBehaviour
{

    /// <summary>
    /// 1 for the outfit reminder, 2 for the items reminder, 3 for the website reminder.
    /// </summary>
    public int typeOfNotificationToSend;

    [Header("Days Variables")]
    public int firstTimeAccess;
    public int yesterdayInGame;
    public int todayInGame;
    public int currentLanguage;

    private string titleNotification;
    private string messageNotification;

    public NotificationTest notificationSender;

    /// <summary>
    /// Set only by DetectDay, and only when a reminder is picked on this run.
    /// </summary>
    public bool canSendMessage;
    public int messageWasSent;



    void Awake()
    {
        DetectDay();
        // CheckLanguage must run first so the title and message are filled before sending.
        if (canSendMessage)
        {
            CheckLanguage();
            notificationSender.OneTimeBigIcon(600000, titleNotification, messageNotification);
        }
    }

    void Start()
    {
    }
    void Update()
    {

    }


    void DetectDay()
    {
        // A missing key reads as 0, so the first run stores today and clears the sent flag.
        firstTimeAccess = PlayerPrefs.GetInt("FirstTypeOfNotificationGameplayAcces");

        if (firstTimeAccess == 0)
        {
            // The whole date is stored, as days since year 1, so two launches exactly one month
            // apart on the same day number count as different days.
            yesterdayInGame = Utils.Today();
            PlayerPrefs.SetInt("YesterdayInGameNotificationGameplay", yesterdayInGame);
            PlayerPrefs.SetInt("NotificacionGameplayWasSent", 0);
        }
        else if (firstTimeAccess == 1)
        {
            yesterdayInGame = PlayerPrefs.GetInt("YesterdayInGameNotificationGameplay");


            todayInGame = Utils.Today();

            // A value saved before the whole date was stored is a day of the month (1 to 31) and
            // is compared as one.
            if (yesterdayInGame != todayInGame && yesterdayInGame != System.DateTime.Now.Day)
            {
                // A new day clears the flag and makes today the stored day.
                PlayerPrefs.SetInt("NotificacionGameplayWasSent", 0);
                yesterdayInGame = todayInGame;
                PlayerPrefs.SetInt("YesterdayInGameNotificationGameplay", yesterdayInGame);
            }
            else if (yesterdayInGame == todayInGame)
            {
            }
        }

        // Every later launch takes the comparison branch.
        PlayerPrefs.SetInt("FirstTypeOfNotificationGameplayAcces", 1);


        // Read once, so whichever weekday block matches sees the same value, and at most one of
        // them sets the flag.
        messageWasSent = PlayerPrefs.GetInt("NotificacionGameplayWasSent");

        // Monday, Wednesday and Friday choose the outfit reminder.
        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Monday ||
            System.DateTime.Now.DayOfWeek == System.DayOfWeek.Wednesday ||
            System.DateTime.Now.DayOfWeek == System.DayOfWeek.Friday)
        {
            if (messageWasSent == 0)
            {
                typeOfNotificationToSend = 1;
                canSendMessage = true;
                PlayerPrefs.SetInt("NotificacionGameplayWasSent", 1);
            }
        }
        // Tuesday, Thursday and Saturday choose the items reminder.
        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Tuesday ||
            System.DateTime.Now.DayOfWeek == System.DayOfWeek.Thursday ||
            System.DateTime.Now.DayOfWeek == System.DayOfWeek.Saturday)
        {
            if (messageWasSent == 0)
            {
                typeOfNotificationToSend = 2;
                canSendMessage = true;
                PlayerPrefs.SetInt("NotificacionGameplayWasSent", 1);
            }
        }
        // Sunday chooses the website reminder.
        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday)
        {
            if (messageWasSent == 0)
            {
                typeOfNotificationToSend = 3;
                canSendMessage = true;
                PlayerPrefs.SetInt("NotificacionGameplayWasSent", 1);
            }
        }
    }
    private void CheckLanguage()
    {
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
        // The type picks the message and the language picks its translation, while the title is
        // the same in every language. A type or language outside these cases leaves both strings
        // as they were.
        switch (typeOfNotificationToSend)
        {
            case 1:
                switch (currentLanguage)
                {
                    case 0:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "Do not forget to visit the store to buy suits.";
                        break;
                    case 1:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "No olvides visitar la tienda para comprar trajes.";
                        break;
                    case 2:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "スーツを買うために店を訪れることを忘れないでください。";
                        break;
                    case 3:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "Não se esqueça de visitar a loja para comprar ternos.";
                        break;
                }
                break;
            case 2:
                switch (currentLanguage)
                {
                    case 0:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "Do not forget to visit the store to buy objects.";
                        break;
                    case 1:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "No olvides visitar la tienda para comprar objetos.";
                        break;
                    case 2:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "物を買うために店を訪れることを忘れないでください。";
                        break;
                    case 3:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "Não se esqueça de visitar a loja para comprar objetos.";
                        break;
                }
                break;
            case 3:
                switch (currentLanguage)
                {
                    case 0:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "Do not forget to visit the TalroDex website.";
                        break;
                    case 1:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "No olvides visitar la página web TalroDex.";
                        break;
                    case 2:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "TalroDexのウェブサイトにアクセスするのを忘れないでください。";
                        break;
                    case 3:
                        titleNotification = "Grimoire Heart";
                        messageNotification = "Não se esqueça de visitar o site da TalroDex.";
                        break;
                }
                break;
        }


    }
}
