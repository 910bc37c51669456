/*
 * Adds a SearchArea value and a display name to the lock-scope contract inherited from
 * IHaveLockScope.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	public interface IHaveSearchArea : IHaveLockScope
	{
        SearchArea WindowSearchArea { get; }
        string DisplayName { get; }
    }
}
