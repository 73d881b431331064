// Stand-in for the device's local-notification plug-in: it keeps each scheduled notification and
// prints it; nothing reaches a device.
using System.Collections.Generic;
using UnityEngine;

public class NotificationTest : MonoBehaviour
{
    public static readonly List<string> Scheduled = new List<string>();

    // delay in milliseconds.
    public void OneTimeBigIcon(int delay, string title, string body)
    {
        string notification = title + ": " + body + " (in " + delay / 1000 + " s)";
        Scheduled.Add(notification);
        Engine.Log("[notification] " + notification);
    }
}
