using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Indicates a model has access to a cost estimate line summary for use in certain cost estimation calculations such as escalation, as the coallesced cost estimate lines in the cost estimation result data are the most appropriate to use when available.
	/// </summary>
	public interface IHaveCostEstimateLineSummaries
	{
		/// <summary>
		/// Coalesced estimate lines from the result data, preferred for escalation calculations
		/// when present.
		/// </summary>
		IReadOnlyCollection<CostEstimateLineSummaryModel> CostEstimateLineSummaries { get; set; }
	}
}
