/*
 * Runs for every GroupResourceCostEstimateUpdated fact, with no batching. It loads the project's
 * code sets for writing through the current unit of work. The removal helper then drops the code
 * allocations of that group resource's cost estimate lines that it finds orphaned against the
 * updated estimate.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Helpers.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.CostEstimateGetsUpdated
{
	public class RemoveOrphanedCodeAllocations : EventHandlerBase, IHandle<GroupResourceCostEstimateUpdated>
	{
		private readonly ICodeSetRepository _codeSetRepository;
		
		public RemoveOrphanedCodeAllocations(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
		{
			_codeSetRepository = codeSetRepository;
		}

		public void Handle(GroupResourceCostEstimateUpdated fact)
		{
			var codeSets = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);

			OrphanedCostEstimateLineCodeAllocationRemovalHelper.RemoveOrphanedGroupResourceCostEstimateLineAllocationsForCodeSets(
				fact.ProjectId,
				codeSets.Items.ToArray(),
				fact.GroupResource.Id,
				fact.GroupResource.CostEstimate);
		}
	}
}
