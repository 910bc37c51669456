/*
 * Declares removal of report configurations by an array of ids. Unlike the other deletion services
 * here, it takes no project id.
 */
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IReportConfigurationDeletionDomainService
{
    RemoveReportConfigurationResponse RemoveReportConfigurations(Guid[] reportConfigurationIds);
}
