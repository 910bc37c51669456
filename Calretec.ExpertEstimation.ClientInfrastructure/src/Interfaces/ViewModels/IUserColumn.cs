/*
 * Describes a read-only user column by Guid id, name, reference string and UserColumnType.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	public interface IUserColumn
	{
		Guid Id { get; }

		string Name { get; }

		string Reference { get; }

		UserColumnType Type { get; }
	}
}
