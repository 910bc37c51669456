/*
 * A named, checkable entry that carries a settable search area enum value.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface ISearchArea : IHaveAName, IAmCheckable
	{
		SearchArea SearchArea { get; set; }
	}
}
