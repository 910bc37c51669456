/*
 * When comparisons are reinserted, this handler sets each of their quoted subcontract resources to
 * Confirmed, names it after the comparison's selected subcontractor and reprices it from its own
 * rate fields. The project's Subcontract resources are gathered once into a dictionary keyed by
 * id. If a selected subcontractor or a quoted resource cannot be found, the handler throws.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsReinserted
{
	public class UpdateTheResources : EventHandlerBase, IHandle<SubcontractorComparisonsReinserted>
	{
		private readonly IResourceScheduleRepository _resourceScheduleRepository;

		public UpdateTheResources(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository)
			: base(unitOfWork)
		{
			_resourceScheduleRepository = resourceScheduleRepository;
		}

		public void Handle(SubcontractorComparisonsReinserted fact)
		{
			// The dictionary is built once per fact and filtered to ResourceType.Subcontract, so a
			// quoted id that points at another kind of resource counts as missing.
			var resourcesById = _resourceScheduleRepository
				.GetForWrite(fact.ProjectId, UnitOfWork)
				.GetResourcesOfType<BaseResource>()
				.Where(r => r.ResourceType == ResourceType.Subcontract)
				.ToDictionaryWithCapacity(r => r.Id);

			foreach (var subcontractorComparison in fact.SubcontractorComparisons)
			{
				// The id-to-name lookup is rebuilt for each comparison. A selected id that is
				// absent from its Subcontractors throws before any of that comparison's resources
				// change.
				if (!subcontractorComparison.Subcontractors.ToDictionaryWithCapacity(s => s.Id, s => s.Name).TryGetValue(subcontractorComparison.SelectedSubcontractorId, out var subContractorName))
				{
					throw new ExpertEstimationException("The selected Subcontractor for comparison {0} no longer exists.".FormatWith(subcontractorComparison.Name));
				}

				foreach (var quotedResourceId in subcontractorComparison.QuotedResourceIds)
				{
					// A missing resource throws in the middle of the loop, after resources earlier
					// in the loop may already have been updated.
					if (!resourcesById.TryGetValue(quotedResourceId, out var r))
					{
						throw new ExpertEstimationException($"Subcontract resource with Id {quotedResourceId} no longer exists.");
					}

					// The call reuses the resource's own BaseRate, CurrencyCode and TaxImpost, and
					// passes the fixed values 1, true and 0. It also supplies the selected
					// subcontractor's name and the Confirmed state.
					r.UpdateCostFieldsFromQuote(fact.ProjectId, r.BaseRate, r.CurrencyCode, decimal.One, r.TaxImpost, true, decimal.Zero, subContractorName, ResourceState.Confirmed);
				}
			}
		}
	}
}
