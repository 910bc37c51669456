/*
 * Fixes the generic option model and report DTO types for the risk and opportunities report. All
 * option handling stays in ReportOptionsViewModel.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.RiskAndOpportunities;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities;

public class RiskAndOpportunitiesReportOptionsViewModel : ReportOptionsViewModel<RiskAndOpportunitiesDisplayOptionsModel, RiskAndOpportunitiesReportDto>
{
  #region Constructors
  /// <summary>
  /// Forwards the event broker, security provider and user preference store unchanged. There are no
  /// overrides, so loading, saving and the summary follow the base class.
  /// </summary>
  public RiskAndOpportunitiesReportOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore) 
    : base(clientEventBroker, securityProvider, userPreferenceStore)
  {
  }
  #endregion
}
