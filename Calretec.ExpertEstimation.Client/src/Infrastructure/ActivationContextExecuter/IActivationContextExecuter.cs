using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter
{
    /// <summary>
    /// Runs a screen's activation context (what the screen was opened for) in the screen's lock
    /// scope, which the screen sets when it is created.
    /// </summary>
    public interface IActivationContextExecuter : IHaveLockScope
    {
    }
}
