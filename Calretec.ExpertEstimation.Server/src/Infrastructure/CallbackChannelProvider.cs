/*
 * Returns the callback channel of the WCF operation running on the calling thread.
 */
using System.ServiceModel;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public class CallbackChannelProvider : ICallbackChannelProvider
    {
        public T GetCallbackChannel<T>()
        {
            return OperationContext.Current.GetCallbackChannel<T>();
        }
    }
}
