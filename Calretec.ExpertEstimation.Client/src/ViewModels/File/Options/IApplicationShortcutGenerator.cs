/*
 * Exposes one call that builds the known shortcut key combinations.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    public interface IApplicationShortcutGenerator
    {
        KnownShortcutCombinations GenerateKnownKeyCombinations();
    }
}
