/*
 * Reacts to a direct cost schedule item's cost estimate update by running the inherited check of
 * tokenised named cell references for that item. The handler holds no state of its own: it builds
 * a context from the fact's project id and item and hands it to the base class, which receives
 * every dependency. The same fact is also handled by the QueueMessageToClients and
 * ScheduleACalculation classes in this namespace.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Services;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesCostEstimate
{
	public class CheckManagedDefineTokenisedNamedCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase, IHandle<DirectCostScheduleItemCostEstimateUpdated>
	{
		/// <summary>
		/// Forwards all ten dependencies unchanged and in the same order to the base constructor,
		/// so adding or reordering a parameter here needs the matching change there.
		/// </summary>
		public CheckManagedDefineTokenisedNamedCellReferences(IUnitOfWork unitOfWork,
			IDirectCostScheduleRepository directCostScheduleRepository,
			IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
			IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService, 
			IOverheadCostScheduleRepository overheadCostScheduleRepository,
			IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
			IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
			IProjectPropertiesDomainService projectPropertiesDomainService,
			ITokenisedNameCellResolutionService namedCellResolutionService,
			IProjectAttachmentRepository projectAttachmentRepository) : 
			base(unitOfWork,
			directCostScheduleRepository,
			directCostEstimateAggregateRepository,
			directCostScheduleItemUpdateDomainService,
			overheadCostScheduleRepository,
			overheadCostEstimateAggregateRepository,
			overheadCostScheduleItemUpdateDomainService,
			projectPropertiesDomainService,
			namedCellResolutionService,
			projectAttachmentRepository)
		{
		}

		public void Handle(DirectCostScheduleItemCostEstimateUpdated fact)
		{
			// CostScheduleType.DirectCostSchedule selects the direct side of the base's services. The overhead
			// dependencies are still passed to the base constructor because it needs them.
			CheckTokenisedNamedCellReferences(this.CreateContext(fact.ProjectId, fact.CostScheduleItem, CostScheduleType.DirectCostSchedule));
		}
	}
}
