/*
 * Queues one client message for each connected-user details fact on the unit of work. The message
 * copies the user id, display name, email address and phone number from the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.ConnectedUsers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Conversation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAConnectedUser.DetailsGetUpdated;

public class QueueMessageToClients : EventHandlerBase, IHandle<ConnectedUserDetailsUpdated>
{
    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(ConnectedUserDetailsUpdated fact)
    {
        // Each of the four fields is copied from the fact as it is, with no checks on the values.
        UnitOfWork.QueueMessage(
                                new ConnectedUserDetailsChangedMessage()
                                {
                                    UserId = fact.UserId,
                                    DisplayName = fact.DisplayName,
                                    EmailAddress = fact.EmailAddress,
                                    PhoneNumber = fact.PhoneNumber
                                });
    }
}
