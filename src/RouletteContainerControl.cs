using UnityEngine;

/// <summary>
/// Decides at Awake whether today's free spin is available, tracked through PlayerPrefs and the
/// date.
/// </summary>
public class RouletteContainerControl : MonoBehaviour
{
    //int that saves when in the old times player accesed the roulette
    public int firstTimeAccess;

    public int yesterdayInGame;
    public int todayInGame;

    public bool canAppearRuleta;

    public int freeDayIntent;

    //animator of ruleta container to check if free intent for game
    public RouletteAnimatorContainerControl rouletteAnimator;

    //manager of roulette
    public RouletteManagerControl rouletteManager;

    //current language to send the correspondant notification
    public int currentLanguage;

    private string titleNotification;
    private string messageNotification;

    //notification GameObject to send notifications
    public NotificationTest freeIntentNotification;

    public NotificationManagerControl notificationManager;


    void Awake()
    {
        //we save the value to check if player apply for first time the roulette
        firstTimeAccess = PlayerPrefs.GetInt("FirstRouletteAcces");


        //check if its first time accesing to roulette
        if (firstTimeAccess == 0)
        {
            //get current day, and save it as the yesterday entered to the game
            // The whole date is stored, as days since year 1, so a return on the same day number a
            // month later counts as a new day.
            yesterdayInGame = Utils.Today();
            PlayerPrefs.SetInt("YesterdayInGame", yesterdayInGame);

            //player can enter to roulette, so we activate it
            canAppearRuleta = true;

            //free intent from today is enabled
            freeDayIntent = 1;
            PlayerPrefs.SetInt("FreeIntent", 1);

            //trigger a notification to send to the player
            if(notificationManager.typeOfNotificationToSend == 1)
            {
                CheckLanguage();
                // 600000 is passed straight to the notification helper, and its unit is defined
                // there.
                freeIntentNotification.OneTimeBigIcon(600000, titleNotification, messageNotification);
            }
        }
        else if (firstTimeAccess == 1)
        {
            //get the last day that player enter to game
            yesterdayInGame = PlayerPrefs.GetInt("YesterdayInGame");

            //get the current day that player just enter to the game
            todayInGame = Utils.Today();

            //checl if is there a diferentce from today and yesterday
            //if so, you know that in some way, player enter one day after the other
            // A value saved before the whole date was stored is a day of the month (1 to 31) and
            // is compared as one.
            if (yesterdayInGame != todayInGame && yesterdayInGame != System.DateTime.Now.Day)
            {
                //set yesterday to today and open the roulette
                yesterdayInGame = todayInGame;

                //we save yesterday day
                PlayerPrefs.SetInt("YesterdayInGame", yesterdayInGame);

                //receive one free spin
                canAppearRuleta = true;

                //free intent from today is enabled
                freeDayIntent = 1;
                PlayerPrefs.SetInt("FreeIntent", 1);

                //trigger a notification to send to the player
                if (notificationManager.typeOfNotificationToSend == 1)
                {
                    CheckLanguage();
                    freeIntentNotification.OneTimeBigIcon(600000, titleNotification, messageNotification);
                }
            }
            //if not
            //we know that the player was already here today
            //so the roulette stay on rest
            else
            {
                //the roulette must to remain off
                canAppearRuleta = false;


                // On a repeat visit the same day, the roulette stays available only while the
                // saved free spin is still unused.
                freeDayIntent = PlayerPrefs.GetInt("FreeIntent");

                if(freeDayIntent != 0)
                {
                    canAppearRuleta = true;
                }

            }


        }


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called at the end of every result; later launches then take the day-comparison branch of
    /// Awake.
    /// </summary>
    public void ApplicateFirstRouletteAcces()
    {
        //we change the variable to complete the first time acces for once
        PlayerPrefs.SetInt("FirstRouletteAcces", 1);
    }

    /// <summary>
    /// Opens the roulette at most once per Awake, because canAppearRuleta is cleared on both
    /// branches.
    /// </summary>
    public void UseFreeIntentSpin()
    {      
        if(canAppearRuleta)
        {
            //we send to activate the roulette container
            rouletteAnimator.Appear();
            canAppearRuleta = false;
        }
        else
        {
            canAppearRuleta = false;
        }
    }

    void CheckLanguage()
    {
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");

        // Notification text exists for indices 0 to 3. Any other value leaves both strings null.
        switch(currentLanguage)
        {
            case 0:
                titleNotification = "Grimoire Heart";
                messageNotification = "Do not forget to spin the roulette.";
                break;
            case 1:
                titleNotification = "Grimoire Heart";
                messageNotification = "No olvides girar la ruleta.";
                break;
            case 2:
                titleNotification = "Grimoire Heart";
                messageNotification = "ルーレットを回すことを忘れないでください。";
                break;
            case 3:
                titleNotification = "Grimoire Heart";
                messageNotification = "Não se esqueça de girar a roleta.";
                break;
        }
    }

}
