/*
 * Specializes the generic report options view model for project notes by fixing its two type
 * arguments: the display options model and the report DTO it works with.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.ProjectNotes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectNotes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes;

public class ProjectNotesReportOptionsViewModel
    : ReportOptionsViewModel<
        ProjectNotesReportDisplayOptionsModel,
        ProjectNotesReportDto
    >
{
    /// <summary>
    /// Adds no state; the event broker, security provider and preference store go straight to the
    /// base, and unlike the actions no edition provider is taken.
    /// </summary>
    public ProjectNotesReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore
    )
        : base(clientEventBroker, securityProvider, userPreferenceStore) { }
}
