using Microsoft.AspNet.SignalR;

namespace LanroMex
{
    /// <summary>
    /// The hub through which pending-approval counts are pushed to the browsers ("notify").
    /// </summary>
    public class NotificationHub : Hub
    {
    }
}
