/*
 * When codes are pasted, creates one cash flow activity per pasted code through the cash flow
 * creation service. All the activities use the fact's project and code set.
 */
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsPasted
{
    public class CreateActivities : EventHandlerBase, IHandle<CodesPasted>
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;

        public CreateActivities(ICashFlowCreationDomainService cashFlowCreationDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
        }

        public void Handle(CodesPasted fact)
        {
            // There is one service call per code, in enumeration order. An empty Code collection
            // creates no activities.
            foreach (ICode c in fact.Code)
            {
                _cashFlowCreationDomainService.CreateActivityForCode(fact.ProjectId, fact.CodeSetId, c);
            }
        }
    }
}
