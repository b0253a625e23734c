// Stand-in for the local-notification plugin: records what is scheduled or cleared; nothing reaches the phone.
using System.Collections.Generic;

public class Notification : Singleton<Notification>
{
    public int cleared;
    public List<string> scheduled = new List<string>();

    public void ClearNotification()
    {
        cleared++;
        scheduled.Clear();
    }

    public void SheduleOnLockNotification(string title, string message, string ticker, int delay, int id)
    {
        scheduled.Add(string.Join("|", title, message, ticker, delay, id));
    }
}
