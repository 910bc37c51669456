/*
 * Reacts to a formula change on an overhead cost schedule item by passing that item's contributing
 * flag, its id and the fact's project id to the inherited RaiseProjectMessages, which does all the
 * work.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesFormula
{
    public class RaiseProjectMessagesForInvalidCodeAllocations :
        RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase,
        IHandle<OverheadCostScheduleItemFormulaChanged>
    {
        /// <summary>
        /// Takes no dependencies of its own and forwards each one unchanged to the base
        /// constructor.
        /// </summary>
        public RaiseProjectMessagesForInvalidCodeAllocations(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
            : base(unitOfWork,
                codeSetRepository,
                projectMessageManagementDomainService,
                projectMessagesQueryDomainService,
                overheadCostScheduleRepository)
        {
        }

        public void Handle(OverheadCostScheduleItemFormulaChanged fact)
        {
            // The formula value on the fact is never read; only the item's contributing flag and
            // id, plus the project id, are passed on.
            RaiseProjectMessages(fact.Item.IsContributingItem, fact.Item.Id, fact.ProjectId);
        }
    }
}
