/*
 * Read-only view of a cost estimate template: its name, the Guid of its matrix, and a sequence of
 * cost estimate line summaries, on top of entity identity.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices
{
	public interface ICostEstimateTemplate : IEntity, IIdentifiable
	{
		/// <summary>
		/// Equivalent to the TemplateItem name.
		/// </summary>
		string Name { get; }

        Guid MatrixId { get; }

		IEnumerable<CostEstimateLineSummaryModel> CostEstimateLineSummaryModels { get; }
	}
}
