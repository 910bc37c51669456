/*
 * Names the sections of the cash flow scenario options, each labelled through a Description
 * attribute. Values run from 0 (ScenarioCalendarOptions) to 6 (ScenarioEscalationOptions) in
 * declaration order.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;

public enum CashFlowScenarioOptionsSection
{
  [Description("Calendar")]
  ScenarioCalendarOptions,

  [Description("Cost Payment Processing")]
  ScenarioCostPaymentProcessingOptions,

  [Description("Cost Payment Lag")]
  ScenarioCostPaymentLagOptions,

  [Description("Advanced/Deferred Costs")]
  ScenarioAdvancedDeferredCostsOptions,

  [Description("Income")]
  ScenarioIncomeOptions,

  [Description("Advanced/Deferred Income")]
  ScenarioAdvancedDeferredIncomeOptions,

  [Description("Escalation")]
  ScenarioEscalationOptions,
}
