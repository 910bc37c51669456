/*
 * A named, checkable entry tied to one resource search field value, which is get-only here.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IResourceSearchField : IHaveAName
	{
		bool IsChecked { get; set; }
		ResourceSearchFields Field { get; }
	}
}
