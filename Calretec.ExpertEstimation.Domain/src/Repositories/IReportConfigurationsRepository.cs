/*
 * Returns the ReportConfigurations aggregate; it has no id, add or update members.
 */
using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IReportConfigurationsRepository
    {
        ReportConfigurations GetReportConfigurations();
    }
}
