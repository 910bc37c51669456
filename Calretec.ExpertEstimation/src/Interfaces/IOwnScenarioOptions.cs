/*
 * Exposes the scenario options object owned by the implementer.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IOwnScenarioOptions
    {
        IHaveScenarioOptions ScenarioOptions { get; }
    }

}
