namespace Calretec.ExpertEstimation.Shell.Contracts
{
    using System;

    /// <summary>
    /// The shell as the client sees it across the application domain boundary: the client asks the
    /// shell to pick another server, or to open a project on a saved server.
    /// </summary>
    public interface IExpertEstimationShell
    {
        SelectionResult SelectServer();

        SelectionResult SelectProject(string serverUri, Guid projectId);
    }
}
