/*
 * Gathers carbon profile field changes made during one unit of work into a single client message.
 * The first fact creates and queues the message. Later facts only add to that same object, which
 * groups changes by profile id, so two facts for one profile share one response.
 */
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Messages.CarbonProfiles;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACarbonProfile.ChangesField;

public sealed class QueueMessageToClients : EventHandlerBase, IHandle<CarbonProfileFieldChanged>
{
    /// <summary>
    /// Null until the first Handle call, which is why Handle runs QueueMessage before it reads
    /// ChangesById.
    /// </summary>
    private CarbonProfilesFieldChangedMessage _message;
    private bool _messageQueued;

    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }


    public void Handle(CarbonProfileFieldChanged fact)
    {
        QueueMessage(fact);

        if (!_message.ChangesById.TryGetValue(fact.CarbonProfile.Id, out var change))
        {
            change = new UpdateCarbonProfileFieldResponseDto(fact.CarbonProfile.Id);
            _message.ChangesById.Add(fact.CarbonProfile.Id, change);
        }

        // A second fact for the same profile calls SetField again on the existing response instead
        // of creating a new one.
        change.SetField(fact.Field, fact.Value);
    }

    private void QueueMessage(CarbonProfileFieldChanged fact)
    {
        if (_messageQueued)
        {
            return;
        }

        _messageQueued = true;
        _message = new CarbonProfilesFieldChangedMessage(fact.ProjectId);
        UnitOfWork.QueueMessage(_message);
    }
}
