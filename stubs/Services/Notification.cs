// Stand-in for the local-notification plugin: nothing reaches the phone.
public class Notification : Singleton<Notification>
{
    public void ClearNotification()
    {
    }

    public void SheduleOnLockNotification(string title, string message, string ticker, int delay, int id)
    {
    }
}
