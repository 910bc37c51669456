/*
 * When a direct cost schedule item's number changes, re-checks the tokenised named cell references
 * of its estimate's managed defines. The constructor only passes every dependency through to the
 * shared base class. Handle reads the project's direct cost estimate aggregate, finds the item's
 * estimate, and passes a direct-cost-schedule context to the base class's check.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemNumber
{
	public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase, IHandle<DirectCostScheduleItemNumberChanged>
	{
		public CheckManagedDefineTokenisedNameCellReferences(IUnitOfWork unitOfWork,
			IDirectCostScheduleRepository directCostScheduleRepository,
			IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
			IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
			IOverheadCostScheduleRepository overheadCostScheduleRepository,
			IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
			IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
			IProjectPropertiesDomainService projectPropertiesDomainService,
			ITokenisedNameCellResolutionService namedCellResolutionService,
			IProjectAttachmentRepository projectAttachmentRepository)
			: base(unitOfWork,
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

		public void Handle(DirectCostScheduleItemNumberChanged fact)
		{
			// An item whose CostEstimateId has no matching estimate in the aggregate is skipped
			// silently rather than treated as an error.
			if (!DirectCostEstimateAggregateRepository.GetForRead(fact.ProjectId).ItemsById.TryGetValue(fact.Item.CostEstimateId, out var estimate))
			{
				return;
			}
			// The IsNullOrEmpty guard keeps Any from running on an empty or null list. The check
			// runs only when at least one define has a reference that is not blank or whitespace.
			// Example: defines with references "" and "  " lead to no check, while one non-blank
			// reference triggers it.
			if (!estimate.ManagedDefines.Defines.IsNullOrEmpty() && estimate.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
			{
				CheckTokenisedNamedCellReferences(CreateContext(fact.ProjectId, fact.Item, CostScheduleType.DirectCostSchedule));
			}
		}
	}
}
