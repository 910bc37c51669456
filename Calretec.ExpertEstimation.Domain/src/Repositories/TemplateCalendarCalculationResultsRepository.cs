using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// Calculated template calendar results of a project; all loading and serialized writing come from the shared base repository.
    /// </summary>
    public class TemplateCalendarCalculationResultsRepository : SerialWriteAccessRepository<TemplateCalendarCalculationResults>, ITemplateCalendarCalculationResultsRepository
    {
        public TemplateCalendarCalculationResultsRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) :
            base(aggregateController, sessionFactory)
        {
        }
    }
}
