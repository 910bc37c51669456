/*
 * Sends clients the updated code sets of a project. Each code set in the fact is converted with
 * ToDto, and the resulting array is set on a CodeSetsUpdatedMessage for the fact's project.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCodeSets.GetUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetsUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CodeSetsUpdated fact)
        {
            UnitOfWork.QueueMessage(new CodeSetsUpdatedMessage(fact.ProjectId)
            {
                CodeSets = fact.CodeSets.Select(cs => cs.ToDto()).ToArray()
            });
        }
    }
}
