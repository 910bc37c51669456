/*
 * Extends the shared currency context with project inputs for a quotation comparison calculation:
 * define variables, project id, messages and a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
	public interface IQuotationComparisonCalculationContextBase : IQuotationComparisonSharedCalculationContextBase
	{
		GlobalVariables GlobalDefineVariables { get; }
		GlobalVariables TakeOffDefineVariables { get; }

		Guid ProjectId { get; }
		/// <summary>
		/// Exposed as a List, so holders of the context can add messages to it.
		/// </summary>
		List<ProjectMessage> ProjectMessages { get; }
		CancellationToken CancellationToken { get; }
	}
}
