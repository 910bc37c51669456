/*
 * Renames quotation comparison resources when a resource is renamed. It loads the project's
 * quotation comparisons for writing within the unit of work and picks the entries whose resource
 * name equals the old name. If any matched, it schedules a quotation comparison recalculation,
 * then gives each match the new name.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
    public class UpdateQuotationResourceNames : EventHandlerBase, IHandle<ResourceRenamed>, IHandleFacts
    {
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;

        public UpdateQuotationResourceNames(IUnitOfWork unitOfWork, IQuotationComparisonRepository quotationComparisonRepository)
            : base(unitOfWork)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
        }

        public void Handle(ResourceRenamed fact)
        {
            var domain = _quotationComparisonRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            var comparisons = domain.Resources.Where(i => i.ResourceName == fact.FromName).ToArray();
            // With no match, no recalculation is scheduled and nothing is changed.
            if (comparisons.Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
            }

            // This runs after the Any check, which is safe because ToArray already fixed the
            // matched entries.
            comparisons.ForEach(i => i.SetResourceName(fact.ProjectId, fact.Resource.Name));
        }
    }
}
