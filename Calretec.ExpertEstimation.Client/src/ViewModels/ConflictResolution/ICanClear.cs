/*
 * Marks a type whose state can be cleared on request.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
  public interface ICanClear
  {
    void Clear();
  }
}
