/*
 * Read-only matrix identity with a matrix name and a description.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices
{
	public interface IMatrix : IEntity, IIdentifiable
	{
		string MatrixName { get; }
		string Description { get; }
	}
}
