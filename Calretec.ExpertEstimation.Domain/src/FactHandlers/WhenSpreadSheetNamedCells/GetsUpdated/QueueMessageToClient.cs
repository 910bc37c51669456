/*
 * When named cells in a spreadsheet are updated, queues a message for clients for that project and
 * spreadsheet. The message carries the added, removed and updated defines, each converted to a
 * DTO.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.NamedCellDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadSheetNamedCells.GetsUpdated
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<NamedCellUpdated>
    {
        private readonly ISpreadsheetDtoDomainService _dtoService;

        public QueueMessageToClient(IUnitOfWork unitOfWork, ISpreadsheetDtoDomainService dtoService) : base(unitOfWork)
        {
            _dtoService = dtoService;
        }

        public void Handle(NamedCellUpdated fact)
        {
            // The three lists are mapped through the same ToDto and materialized with ToList. An
            // empty list in the fact therefore gives an empty list in the message, and the order
            // is kept.
            this.UnitOfWork.QueueMessage(
                new NamedCellUpdateMessage(fact.ProjectId, fact.SpreadsheetId)
                {
                    SpreadsheetDefines = new SpreadsheetDefineUpdateDto
                        {
                            Added = fact.Added.Select(i => _dtoService.ToDto(i)).ToList(),
                            Removed = fact.Removed.Select(i => _dtoService.ToDto(i)).ToList(),
                            Updated = fact.Updated.Select(i => _dtoService.ToDto(i)).ToList()
                        }
                }
            );
        }
    }
}
