/*
 * Repository contract for TemplateCalendarCalculationResults, a type taken from the resource
 * calculation sheet results namespace.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ITemplateCalendarCalculationResultsRepository : ISerialWriteAccessRepository<TemplateCalendarCalculationResults>
    {
    }
}
