/*
 * Lets messages implementing IHaveScope reach only targets implementing IHaveLockScope whose
 * LockScope equals the message's ScopeId; unscoped messages pass.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors
{
    public class ScopedMessageInterceptor : IMessageInterceptor
    {
        public MessageInterceptorResult InspectMessage(object target, object message)
        {
            var scoped = target as IHaveLockScope;
            var scopedMessage = message as IHaveScope;

            if (scopedMessage == null)
            {
                return MessageInterceptorResult.Continue;
            }

            // A target without a lock scope ignores every scoped message, whatever the message's
            // ScopeId is.
            return scoped != null && scoped.LockScope == scopedMessage.ScopeId
                ? MessageInterceptorResult.Continue
                : MessageInterceptorResult.Ignore;
        }
    }
}
