/*
 * Rejects a client request that has been handled and StopsOnceHandled is set, so later handlers
 * are skipped; any other message continues.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors
{
    public class RequestInterceptor : IMessageInterceptor
    {
        public MessageInterceptorResult InspectMessage(object target, object message)
        {
            if (!(message is IClientRequest request)) return MessageInterceptorResult.Continue;
            // Reads the flags at the moment each handler is considered, so a handler earlier in
            // the same dispatch can change the outcome.
            return request.StopsOnceHandled && request.IsHandled
                ? MessageInterceptorResult.Ignore
                : MessageInterceptorResult.Continue;
        }
    }
}
