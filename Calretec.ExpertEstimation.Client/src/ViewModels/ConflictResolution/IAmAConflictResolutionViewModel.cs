/*
 * Conflict resolution pages show header text, take a resolution scope, and load and unload. The
 * generic form is also initialised with a decisions object.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution;

public interface IAmAConflictResolutionViewModel
{
  string HeaderText { get; }

  void SetResolutionScope(ResolutionScope scope);
  void Load();
  void Unload();
}

/// <summary>
/// TDecisions is contravariant, so a page that accepts a base decisions type can also be used where
/// a derived one is expected.
/// </summary>
public interface IAmAConflictResolutionViewModel<in TDecisions>
  :IAmAConflictResolutionViewModel
  where TDecisions : ConflictResolutionDecisions
{
  void Initalize(TDecisions decision);
}
