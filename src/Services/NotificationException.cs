using System;

namespace AccountApplication.Services
{
    /// <summary>
    /// A refusal of a service whose Message is shown to the user as it is.
    /// </summary>
    public class NotificationException : Exception
    {
        public NotificationException(string message) : base(message)
        {
        }
    }
}
