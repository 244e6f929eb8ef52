// Stand-in for the Acr.UserDialogs package (not served here): an alert is printed, as a phone
// would show it, and answered at once.
using System;

namespace Acr.UserDialogs
{
    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public IDisposable Alert(AlertConfig config)
        {
            Console.WriteLine($"Alerta: {config.Title}: {config.Message} [{config.OkText}]");
            return null;
        }
    }
}
