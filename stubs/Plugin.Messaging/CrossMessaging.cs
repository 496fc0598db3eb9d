// Stand-in for the Xam.Plugins.Messaging package, which no registry here serves: only the members
// that the result pages call. The phone stand-in can always hand a mailto to its mail app, so
// CanSendEmail answers true.
namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static Messaging Current { get; } = new Messaging();
    }

    public class Messaging
    {
        public EmailMessenger EmailMessenger { get; } = new EmailMessenger();
    }

    public class EmailMessenger
    {
        public bool CanSendEmail => true;
    }
}
