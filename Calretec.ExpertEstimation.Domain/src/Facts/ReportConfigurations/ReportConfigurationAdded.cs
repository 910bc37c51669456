/*
 * Wraps one report configuration DTO as a fact; it implements IFact directly and carries no
 * project id, unlike the project-scoped facts.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Domain.Facts.ReportConfigurations
{
    public class ReportConfigurationAdded : IFact
    {
        public ReportConfigurationDto Dto { get; }
        public ReportConfigurationAdded(ReportConfigurationDto dto)
        {
            Dto = dto;
        }
    }
}
