/*
 * When a code is added, this handler asks the cash flow creation service to create an activity for
 * that code. The activity belongs to the fact's project and code set.
 */
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsCreated
{
    public class CreateActivities : EventHandlerBase, IHandle<CodeAdded>
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;

        public CreateActivities(ICashFlowCreationDomainService cashFlowCreationDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
        }

        public void Handle(CodeAdded fact)
        {
            // The service receives the whole code object, not just its id.
            _cashFlowCreationDomainService.CreateActivityForCode(fact.ProjectId, fact.CodeSetId, fact.Code);
        }
    }
}
