/*
 * A project margin with a name and id, its percentage and how it is calculated; all read-only
 * here.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IProjectMargin : IProjectMarginBase, IHaveIdAndName
	{
		decimal Percentage { get; }

		MarginCalculationType CalculationType { get; }
	}

}
