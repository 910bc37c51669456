/*
 * Keeps a remoted object alive by registering a sponsor on its lifetime lease; the sponsor renews
 * the lease by DefaultLeaseDuration, fifteen minutes, each time it is asked.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace Calretec.ProductSelector.UI.Extensions
{
    public static class RemoteExtensions
    {
        public static void KeepAlive(this MarshalByRefObject obj)
        {
            (RemotingServices.GetLifetimeService(obj) as ILease).Register(new RemoteSponsor(), RemoteSponsor.DefaultLeaseDuration);
        }
    }
    [Serializable]
    public class RemoteSponsor : ISponsor
    {
        /// <summary>
        /// Changing this static field affects both the first registration and later renewals.
        /// </summary>
        public static TimeSpan DefaultLeaseDuration = new TimeSpan(0, 15, 0);

        public TimeSpan Renewal(ILease lease)
        {
            return DefaultLeaseDuration;
        }
    }
}
