using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents the calculating process within the application.
	/// 	<para>Used by Calculation approval to indicate the level of calculation that must be performed..</para>
	/// </summary>
	public enum ScheduledCalculationType
	{
		/// <summary>
		/// Nothing but the basic cost schedule.
		/// </summary>
		None = 0,

		/// <summary>
		/// Conversion of currency.
		/// </summary>
		Currency = 10,

		/// <summary>
		/// Take Offs.
		/// </summary>
		[Description("Take Offs")]
		TakeOffs = 20,

		/// <summary>
		/// Resource Templates.
		/// </summary>
		[Description("Resource Templates")]
		ResourceTemplates = 30,

		/// <summary>
		/// Resources.
		/// </summary>
		Resources = 40,

		/// <summary>
		/// Resource Cost Estimates (Matrix Items).
		/// </summary>
		[Description("Matrix Items")]
		MatrixItems = 50,

		/// <summary>
		/// Resource Cost Estimates (Quotation Comparisons).
		/// </summary>
		[Description("Quotation Comparisons")]
		QuotationComparisons = 60,

		/// <summary>
		/// Resource Cost Estimates (Subcontractor Comparisons).
		/// </summary>
		[Description("Subcontractor Comparisons")]
		SubcontractorComparisons = 70,

		/// <summary>
		/// Schedule of Direct Costs.
		/// </summary>
		[Description("Direct Costs")]
		DirectCostSchedule = 80,

		/// <summary>
		/// Schedule of Overhead Costs.
		/// </summary>
		[Description("Overhead Costs")]
		OverheadCostSchedule = 90,

		/// <summary>
		/// Pre escalation code allocations.
		/// </summary>
		[Description("Pre-escalation Code Allocations")]
		PreEscalationCodeAllocation = 100,

		/// <summary>
		/// Pre-escalation cash flow resource usage.
		/// </summary>
		[Description("Pre-escalation Cash Flow Resource Usage")]
		PreEscalationCashFlowResourceUsage = 110,

		/// <summary>
		/// Escalation.
		/// </summary>
		Escalation = 120,

		/// <summary>
		/// Estimated Costs.
		/// </summary>
		[Description("Estimated Costs")]
		EstimatedCosts = 130,

		/// <summary>
		/// Project Margins.
		/// </summary>
		[Description("Project Margins")]
		ProjectMargins = 140,

		/// <summary>
		/// Project Todo List
		/// </summary>
		[Description("Todo List")]
		TodoList = 150,

		/// <summary>
		/// Spread.
		/// </summary>
		Spread = 160,

		/// <summary>
		/// Code Allocations.
		/// </summary>
		[CalculationType(Defer = true), Description("Code Allocations")]
		CodeAllocation = 170,

		/// <summary>
		/// Cash Flow Resource Usage.
		/// </summary>
		[CalculationType(Defer = true), Description("Cash Flow Resource Usage")]
		CashFlowResourceUsage = 180,

		/// <summary>
		/// Cash Flow.
		/// </summary>
		[CalculationType(Defer = true), Description("Cash Flow")]
		CashFlow = 190,

		/// <summary>
		/// Code Flow.
		/// </summary>
		[CalculationType(Defer = true), Description("Code Flow")]
		CodeFlow = 200,

		/// <summary>
		/// Key Metrics.
		/// </summary>
		[Description("Metrics")]
		Metrics = 210,

		/// <summary>
		/// Server Policies.
		/// </summary>
		[Description("Server Policies")]
		ServerPolicies = 220,

		/// <summary>
		/// No calculation left: the scheduler takes the lowest pending stage (Min), so this
		/// value must sort after every real stage; kept far above them at 1000.
		/// </summary>
		UndefinedCalculator = 1000
	}
}
