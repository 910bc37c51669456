/*
 * Marks a type whose data can be refreshed on request.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution;

public interface ICanRefresh
{
  void Refresh();
}
