/*
 * Exposes the resource lookup view model used for picking resources.
 */
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IHaveResources
{
  ResourceLookupViewModel ResourceLookupViewModel { get; }
}
