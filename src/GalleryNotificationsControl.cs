using UnityEngine;

/// <summary>
/// Schedules the reminder to visit the gallery, in the current language (0 English, 1 Spanish,
/// 2 Japanese, 3 Portuguese).
/// </summary>
public class GalleryNotificationsControl : MonoBehaviour
{
    public NotificationTest notificationSender;
    public string[] titleNotification;
    public string[] messageNotification;

    public void SendNotification()
    {
        int currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");
        notificationSender.OneTimeBigIcon(600000, titleNotification[currentLanguage], messageNotification[currentLanguage]);
    }
}
