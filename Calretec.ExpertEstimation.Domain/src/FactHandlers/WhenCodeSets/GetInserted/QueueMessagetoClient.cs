/*
 * Notifies clients of inserted code sets. For each code set on the fact, the DTO service builds a
 * code set DTO with its items, and the resulting list is attached to a message queued on the unit
 * of work.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCodeSets.GetInserted
{
    using Services.Dtos;
    using Facts.CodeSets;
    using Interfaces;
    using System.Linq;
    using WebServices.Messages.Codes;

    public class QueueMessagetoClient : EventHandlerBase, IHandle<CodeSetsInserted>
    {
        private readonly ICodeSetDtoDomainService _codeSetDtoDomainService;

        public QueueMessagetoClient(IUnitOfWork unitOfWork,
            ICodeSetDtoDomainService codeSetDtoDomainService)
            : base(unitOfWork)
        {
            _codeSetDtoDomainService = codeSetDtoDomainService;
        }

        public void Handle(CodeSetsInserted fact)
        {
            // The DTO service is called once per inserted code set, in the fact's order, with the
            // project id passed each time.
            UnitOfWork.QueueMessage(new CodeSetsInsertedMessage(fact.ProjectId)
            {
                CodeSets = fact.CodeSets
                    .Select(c => _codeSetDtoDomainService.ToCodeSetWithItemsDto(fact.ProjectId, c))
                    .ToList()
            });
        }
    }
}
