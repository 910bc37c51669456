/*
 * Carries a resource rename into the project's subcontractor comparisons, loaded once for writing
 * and passed through three steps in turn. The steps cover the names each comparison lists as
 * quoted resources, the comparison items, and the cost estimate lines under each subcontractor's
 * items. Every step matches on the old name and writes the new one. The last two steps each
 * schedule a subcontractor comparison recalculation when they changed anything.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
    public class UpdateSubcontractorComparisons : EventHandlerBase, IHandle<ResourceRenamed>, IHandleFacts
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        public UpdateSubcontractorComparisons(IUnitOfWork unitOfWork, ISubcontractorComparisonRepository subcontractorComparisonRepository)
            : base(unitOfWork)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
        }

        public void Handle(ResourceRenamed fact)
        {
            var aggregate = _subcontractorComparisonRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            UpdateComparison(fact, aggregate);
            UpdateComparisonItems(fact, aggregate);
            UpdateSubcontractorItemCostEstimates(fact, aggregate);
        }

        private void UpdateComparison(ResourceRenamed fact, SubcontractorComparisons aggregate)
        {
            // ToArray fixes the matching comparisons before their QuotedResources are edited in
            // the loop below.
            var comparisons = aggregate.Comparisons.Where(c => c.QuotedResources.Contains(fact.FromName)).ToArray();

            foreach (var comparison in comparisons)
            {
                // Remove then Add swaps the name; for example, renaming Steel to Rebar turns
                // quoted resources Steel and Labour into a collection holding Labour and Rebar.
                comparison.QuotedResources.Remove(fact.FromName);
                comparison.QuotedResources.Add(fact.Resource.Name);
            }
        }

        private void UpdateComparisonItems(ResourceRenamed fact, SubcontractorComparisons aggregate)
        {
            // The filter compares against the old name, fact.FromName.
            var comparisonItems = aggregate.Comparisons.SelectMany(c => c.Items).Where(i => i.ResourceName == fact.FromName).ToArray();
            foreach (var item in comparisonItems)
            {
                item.SetResourceName(fact.ProjectId, fact.Resource.Name);
            }

            // The ToArray above matters here: after the loop no item still carries the old name,
            // so a lazy query would come back empty and skip the recalculation.
            if (comparisonItems.Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons);
            }
        }

        private void UpdateSubcontractorItemCostEstimates(ResourceRenamed fact, SubcontractorComparisons aggregate)
        {
            // This walks from comparisons to subcontractors, to their items, to each item's cost
            // estimate lines, keeping the lines on the old name. ToArray keeps the matches
            // available for the Any check below after they are renamed.
            var estimateLines = aggregate.Comparisons.SelectMany(c => c.Subcontractors).SelectMany(s => s.Items).SelectMany(i => i.CostEstimate.Lines)
                .Where(l => l.ResourceName == fact.FromName).ToArray();

            foreach (var estimateLine in estimateLines)
            {
                ((CostEstimateLine)estimateLine).SetResource(fact.Resource.Name, null);
                // A CostEstimateLineResourceChanged fact is raised for each renamed line, carrying
                // the project, the line id and the new name.
                DomainFacts.Raise(new Domain.Facts.CostEstimate.CostEstimateLineResourceChanged(fact.ProjectId, estimateLine.Id, fact.Resource.Name));
            }

            if (estimateLines.Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons);
            }
        }
    }
}
