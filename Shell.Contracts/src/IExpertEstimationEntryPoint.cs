namespace Calretec.ExpertEstimation.Shell.Contracts
{
    using System;

    /// <summary>
    /// Implemented by exactly one exported type of the client assembly; the shell core creates it in
    /// the client's application domain and launches the client through it.
    /// </summary>
    public interface IExpertEstimationEntryPoint
    {
        void Launch(IExpertEstimationShell shell, ServerDetails details);

        void Launch(IExpertEstimationShell shell, ServerDetails details, Guid projectId);
    }
}
