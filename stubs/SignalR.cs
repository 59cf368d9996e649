// Stand-in for Microsoft.AspNet.SignalR (its System.Web host is not served here): only the members the
// project calls. Clients.All accepts any client call and drops it, since no browser is connected.
using System.Dynamic;

namespace Microsoft.AspNet.SignalR
{
    public abstract class Hub
    {
    }

    public interface IHubConnectionContext
    {
        dynamic All { get; }
    }

    public interface IHubContext
    {
        IHubConnectionContext Clients { get; }
    }

    public interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : Hub;
    }

    public static class GlobalHost
    {
        public static IConnectionManager ConnectionManager { get; } = new HubConnectionManager();

        private class HubConnectionManager : IConnectionManager
        {
            public IHubContext GetHubContext<T>() where T : Hub
            {
                return new HubContext();
            }
        }

        private class HubContext : IHubContext, IHubConnectionContext
        {
            public IHubConnectionContext Clients { get { return this; } }
            public dynamic All { get { return new NoClients(); } }
        }

        private class NoClients : DynamicObject
        {
            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                result = null;
                return true;
            }
        }
    }
}
