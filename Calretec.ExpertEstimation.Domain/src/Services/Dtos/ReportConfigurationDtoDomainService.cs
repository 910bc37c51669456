/*
 * Maps report configurations to DTOs field by field, one DTO per configuration in input order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ReportConfigurationDtoDomainService : DomainService, IReportConfigurationDtoDomainService
    {
        public ReportConfigurationDto[] ToDtos(IEnumerable<ReportConfiguration> reportConfigurations)
        {
            // SerializedModel is passed through as is, not parsed here; ToArray enumerates the
            // input once, during the call, so later changes to the source do not show in the
            // returned array.
            return reportConfigurations.Select(rc => new ReportConfigurationDto
                                                    {
                                                        Id = rc.Id,
                                                        ModelType = rc.ModelType,
                                                        Name = rc.Name,
                                                        ReportViewModelType = rc.ReportViewModelType,
                                                        SerializedModel = rc.SerializedModel
                                                    })
                                       .ToArray();
        }
    }
}
