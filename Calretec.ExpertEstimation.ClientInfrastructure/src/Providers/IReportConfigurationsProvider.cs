/*
 * Builds on IProjectModelDataProvider to expose report configurations as an enumerable of
 * ReportConfigurationDto from the web services namespace.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface IReportConfigurationsProvider : IProjectModelDataProvider
    {
        IEnumerable<ReportConfigurationDto> Configurations { get; }
    }
}
