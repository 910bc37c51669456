/*
 * Holds a settable, nullable Guid resource id, which may be null.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IHaveAResourceId
	{
		Guid? ResourceId { get; set; }
	}
}
