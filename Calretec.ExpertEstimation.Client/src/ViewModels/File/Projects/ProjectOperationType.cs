/*
 * Kinds of operation a project strategy can perform, from exports to delete, copy and open.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    public enum ProjectOperationType
    {
        ExportToCoins,
        ExportToJobpac,
        ExportToExpertProject,

        Export,
        Email,
        Delete,
        Copy,

        Open
    }
}
