/*
 * Options view model contract: it takes a lock scope Guid, is configured from a report
 * configuration DTO, tracks and saves dirty state, and is notified on report creation.
 */
using System;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels
{
    public interface IReportOptionsViewModel
    {
        void SetLockScope(Guid lockScope);
        void ConfigureOptionsModel(ReportConfigurationDto dto);
        bool IsDirty { get; set; }
        void Save();
        void OnReportCreated();
    }
}
