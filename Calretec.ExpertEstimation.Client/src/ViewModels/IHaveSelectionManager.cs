/*
 * Exposes a non-generic selection manager.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IHaveSelectionManager
{
  ISelectionManager SelectionManager { get; }
}
