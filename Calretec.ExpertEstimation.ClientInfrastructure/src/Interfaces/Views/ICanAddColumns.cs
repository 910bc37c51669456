/*
 * Lets a view add columns from a read-only map of column names keyed by Guid.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Views
{
	public interface ICanAddColumns
	{
		void AddColumns(IReadOnlyDictionary<Guid, string> columnNamesById);
	}
}
