/*
 * Read-only matrix item naming its matrix and its cost estimate template by Guid.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices
{
	public interface IMatrixItem : IEntity, IIdentifiable
	{
		string MatrixItemName { get; }

        Guid MatrixId { get; }

        Guid MatrixCostEstimateTemplateId { get; }
	}
}
