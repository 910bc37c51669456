/*
 * Exposes a read-only, non-nullable Guid identifying the implementer's scope.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IHaveScope
	{
		Guid ScopeId { get; }
	}
}
