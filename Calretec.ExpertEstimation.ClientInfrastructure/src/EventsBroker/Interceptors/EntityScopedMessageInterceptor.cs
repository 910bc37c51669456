/*
 * Lets messages of type ProjectScopedMessageForAnEntity reach only targets implementing
 * IIdentifiable whose Id equals the message's EntityId; every other message passes unchanged.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors
{
    public class EntityScopedMessageInterceptor : IMessageInterceptor
    {
        public MessageInterceptorResult InspectMessage(object target, object message)
        {
            var identifiable = target as IIdentifiable;
            var entityMessage = message as ProjectScopedMessageForAnEntity;

            if (entityMessage == null)
            {
                return MessageInterceptorResult.Continue;
            }

            // A message with EntityId 7 reaches a handler with Id 7, but is ignored for Id 8 or
            // for a target that is not IIdentifiable.
            return identifiable != null && identifiable.Id == entityMessage.EntityId
                ? MessageInterceptorResult.Continue
                : MessageInterceptorResult.Ignore;
        }
    }
}
