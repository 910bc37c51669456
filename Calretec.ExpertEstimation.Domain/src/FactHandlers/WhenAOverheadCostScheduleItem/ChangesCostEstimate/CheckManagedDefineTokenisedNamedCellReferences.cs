/*
 * Reacts to an overhead cost schedule item's cost estimate being updated by handing that item to
 * the base class's tokenised named cell reference check. The class holds no state of its own. Each
 * fact is turned into a context through the base class's CreateContext, and that context is passed
 * straight to the base class's CheckTokenisedNamedCellReferences, so all the real work lives in
 * the base class.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesCostEstimate
{
	/// <inheritdoc />
	/// <summary>
	///     Check for &amp; process any Managed Define Tokenised Named Cell References when the Cost Estimate of an Overhead
	///     Item is updated.
	/// </summary>
	public class CheckManagedDefineTokenisedNamedCellReferences :
			CheckManagedDefineTokenisedNameCellReferencesBase,
			IHandle<OverheadCostScheduleItemCostEstimateUpdated>
	{
		/// <summary>
		/// Nothing is stored here. All ten dependencies, including the direct cost schedule
		/// repositories and services this class never calls itself, are forwarded to the base
		/// constructor in the same order. A change to the base constructor's parameter list must
		/// therefore be mirrored here.
		/// </summary>
		public CheckManagedDefineTokenisedNamedCellReferences(IUnitOfWork unitOfWork,
		                                                      IDirectCostScheduleRepository
			                                                      directCostScheduleRepository,
		                                                      IDirectCostEstimateAggregateRepository
			                                                      directCostEstimateAggregateRepository,
		                                                      IDirectCostScheduleItemUpdateDomainService
			                                                      directCostScheduleItemUpdateDomainService,
		                                                      IOverheadCostScheduleRepository
			                                                      overheadCostScheduleRepository,
		                                                      IOverheadCostEstimateAggregateRepository
			                                                      overheadCostEstimateAggregateRepository,
		                                                      IOverheadCostScheduleItemUpdateDomainService
			                                                      overheadCostScheduleItemUpdateDomainService,
		                                                      IProjectPropertiesDomainService
			                                                      projectPropertiesDomainService,
		                                                      ITokenisedNameCellResolutionService
			                                                      namedCellResolutionService,
		                                                      IProjectAttachmentRepository
			                                                      projectAttachmentRepository)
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

		/// <summary>
		/// Runs once per cost estimate update fact. It does no filtering of its own, so every such
		/// fact leads to a check.
		/// </summary>
		public void Handle(OverheadCostScheduleItemCostEstimateUpdated fact)
		{
			// CreateContext runs first, with the fact's project id, its item and the overhead
			// schedule type; its result is then passed to the check. Reusing this call for a
			// different schedule would need a different type value.
			CheckTokenisedNamedCellReferences(
			                                  CreateContext(fact.ProjectId,
			                                                fact.CostScheduleItem,
			                                                CostScheduleType.OverheadCostSchedule));
		}
	}
}
