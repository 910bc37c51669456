/*
 * Locates parts of a project's subcontractor comparisons aggregate for services that change them:
 * a comparison, then a subcontractor within it, then an item within that subcontractor. The
 * overloads that take ids load the aggregate for writing through the repository and the unit of
 * work. They then chain down to the overloads that take already-loaded objects, so
 * GetSubcontractorItem with four ids walks comparison, subcontractor and item in turn. Each lookup
 * throws ExpertEstimationException when its target is absent, so callers get either a non-null
 * result or an exception.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;

namespace Calretec.ExpertEstimation.Domain.Services.Bases
{
    public class SubcontractorComparisonDomainServiceBase : DomainServiceThatWritesAggregates
    {
        public SubcontractorComparisonDomainServiceBase(IUnitOfWork unitOfWork,
                                                        ISubcontractorComparisonRepository subcontractorComparisonRepository
        )
            : base(unitOfWork)
        {
            SubcontractorComparisonRepository = subcontractorComparisonRepository;
        }

        /// <summary>
        /// Set only by the constructor and used by the id-based lookups to load the aggregate.
        /// </summary>
        protected ISubcontractorComparisonRepository SubcontractorComparisonRepository { get; private set; }

        protected ISubcontractorComparison GetSubcontractorComparison(Guid projectId, Guid subcontractorComparisonId)
        {
            // Loads the whole project aggregate for writing through this service's unit of work,
            // then narrows it down to one comparison.
            var aggregate = SubcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork);
            return GetSubcontractorComparison(aggregate, subcontractorComparisonId);
        }

        protected ISubcontractorComparison GetSubcontractorComparison(SubcontractorComparisons aggregate,
            Guid subcontractorComparisonId)
        {
            // FirstOrDefault takes the first comparison with the id. A null result becomes an
            // exception, so callers never receive null.
            var subcontractorComparison =
                aggregate.Comparisons.FirstOrDefault(c => c.Id == subcontractorComparisonId);
            if (subcontractorComparison == null)
            {
                throw new ExpertEstimationException("The subcontractor comparison no longer exists");
            }

            return subcontractorComparison;
        }

        protected ISubcontractor GetSubcontractor(Guid projectId, Guid subcontractorComparisonId,
            Guid subcontractorId)
        {
            var subcontractorComparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);
            return GetSubcontractor(subcontractorComparison, subcontractorId);
        }

        protected ISubcontractor GetSubcontractor(ISubcontractorComparison subcontractorComparison,
            ISubcontractorItem subcontractorItem, RateSourceCalculationModel calculatedRateSources)
        {
            // A rate source id may name a calculated rate source rather than a subcontractor. In
            // that case the calculation model maps this item's comparison item and that id to the
            // RateSourceId of the subcontractor to look up. Otherwise the id is used directly as a
            // subcontractor id.
            if (RateSourceCalculator.IsCalculatedRateSourceId(subcontractorItem.RateSourceSubcontractorId))
            {
                var rateSource =
                    calculatedRateSources.GetForItemAndTypeId(subcontractorItem.SubcontractorComparisonItemId,
                        subcontractorItem.RateSourceSubcontractorId);
                return GetSubcontractor(subcontractorComparison, rateSource.RateSourceId);
            }

            return GetSubcontractor(subcontractorComparison, subcontractorItem.RateSourceSubcontractorId);
        }

        protected ISubcontractor GetSubcontractor(ISubcontractorComparison subcontractorComparison, Guid subcontractorId)
        {
            // Searches only the given comparison's subcontractors and throws when the id is
            // absent.
            var subcontractor = subcontractorComparison.Subcontractors
                .FirstOrDefault(s => s.Id == subcontractorId);
            if (subcontractor == null)
            {
                throw new ExpertEstimationException("The subcontractor no longer exists");
            }

            return subcontractor;
        }

        protected ISubcontractorItem GetSubcontractorItem(Guid projectId, Guid subcontractorComparisonId,
            Guid subcontractorId, Guid subcontractorItemId)
        {
            var subcontractor =
                GetSubcontractor(projectId, subcontractorComparisonId, subcontractorId);
            return GetSubcontractorItem(subcontractor, subcontractorItemId);
        }

        protected ISubcontractorItem GetSubcontractorItem(ISubcontractor subcontractor,
            Guid subcontractorItemId)
        {
            // Matches the item's own id, whereas GetSubcontractorItemByComparisonItemId below
            // matches the comparison item the item belongs to.
            var subcontractorItem = subcontractor.Items.FirstOrDefault(i => i.Id == subcontractorItemId);
            if (subcontractorItem == null)
            {
                throw new ExpertEstimationException("The subcontractor item no longer exists.");
            }

            return subcontractorItem;
        }

        protected ISubcontractorItem GetSubcontractorItemByComparisonItemId(ISubcontractor subcontractor,
            Guid subcontractorComparisonItemId)
        {
            // Finds this subcontractor's item for a given comparison item; if several share that
            // comparison item, the first is returned.
            var subcontractorItem =
                subcontractor.Items.FirstOrDefault(i => i.SubcontractorComparisonItemId == subcontractorComparisonItemId);

            if (subcontractorItem == null)
            {
                throw new ExpertEstimationException("The subcontractor item could not be found.");
            }

            return subcontractorItem;
        }
    }
}
