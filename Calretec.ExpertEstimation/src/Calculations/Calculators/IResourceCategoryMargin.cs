/*
 * A category margin: id, parent id and name are read-only; only the nullable percentage can be
 * set.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IResourceCategoryMargin
	{
		Guid Id { get; }

		Guid ParentId { get; }
		string Name { get; }
		decimal? MarginPercentage { get; set; }
	}
}
