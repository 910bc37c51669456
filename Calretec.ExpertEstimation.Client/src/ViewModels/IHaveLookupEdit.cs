/*
 * Exposes a UserOptionsViewModel to types that have a lookup editor.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IHaveLookupEdit
{
  UserOptionsViewModel UserOptions { get; }
}
