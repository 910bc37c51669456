/*
 * Contract for a named startup check with an Order value that returns an IPreStartupCheckResult.
 */
namespace Calretec.ExpertEstimation.Server.Infrastructure.PreStartupChecks.StartupCheckStrategies
{
    /// <summary>
    /// IPreStartupCheckStrategy
    /// </summary>
    public interface IPreStartupCheckStrategy
    {
        int Order { get; }

        string Name { get; }

        IPreStartupCheckResult Check();
    }
}
