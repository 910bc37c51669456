/*
 * Queues one client message listing global defines newly added to a project, along with the define
 * list's Version. Each new define is copied field by field into a GlobalDefineDto.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.WebServices.Messages.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenGlobalDefines.GetsAdded
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<GlobalDefinesAdded>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(GlobalDefinesAdded fact)
        {
            UnitOfWork.QueueMessage(new GlobalDefinesAddedMessage(
                fact.ProjectId,
                fact.GlobalDefineList.Version,
                fact.NewGlobalDefines.Select(newGlobalDefine => new GlobalDefineDto
                {
                    Name = newGlobalDefine.Name,
                    Description = newGlobalDefine.Description,
                    Value = newGlobalDefine.Value,
                    SpreadsheetId = newGlobalDefine.SpreadsheetId,
                    SpreadsheetNamedReference = newGlobalDefine.SpreadsheetNamedReference,
                    SpreadsheetValue = newGlobalDefine.Value
                }).ToArray()));
        }
    }
}
