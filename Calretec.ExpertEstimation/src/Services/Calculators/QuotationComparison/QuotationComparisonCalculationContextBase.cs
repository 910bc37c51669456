/*
 * Holds the per-project inputs that quotation comparison calculations share: the project id, two
 * sets of defined variables, a message list and a cancellation token, on top of the currency
 * lookup from the shared base. Each value is set once in the constructor and exposed read-only,
 * though callers can still append to the message list itself.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
	public abstract class QuotationComparisonCalculationContextBase : QuotationComparisonSharedCalculationContextBase, IQuotationComparisonCalculationContextBase
	{
		protected QuotationComparisonCalculationContextBase(Guid projectId, ProjectCurrencyCalculationModel[] projectCurrencies, GlobalVariables globalDefineVariables, GlobalVariables takeOffDefineVariables, CancellationToken cancellationToken, List<ProjectMessage> projectMessages = null) : base(projectCurrencies)
		{
			ProjectId = projectId;
			GlobalDefineVariables = globalDefineVariables;
			TakeOffDefineVariables = takeOffDefineVariables;
			// A null message list is replaced by an empty one, so ProjectMessages is never null
			// after construction.
			ProjectMessages = projectMessages ?? new List<ProjectMessage>();
			CancellationToken = cancellationToken;
		}

		public GlobalVariables GlobalDefineVariables { get; }
		public GlobalVariables TakeOffDefineVariables { get; }
		public Guid ProjectId { get; }
		public List<ProjectMessage> ProjectMessages { get; }
		public CancellationToken CancellationToken { get; }
	}
}
