/*
 * Binds the generic report-options base to the currency summary display options model and report
 * DTO. The constructor passes the event broker, security provider and preference store straight
 * through to the base, in that order, and the class adds no members of its own.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CurrencySummary;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary;

public class CurrencySummaryReportOptionsViewModel(
    IClientEventBroker clientEventBroker,
    IUserPreferenceStore userPreferenceStore,
    ISecurityProvider securityProvider
) : ReportOptionsViewModel<CurrencySummaryDisplayOptionsModel, CurrencySummaryReportDto>(
    clientEventBroker,
    securityProvider,
    userPreferenceStore
);
