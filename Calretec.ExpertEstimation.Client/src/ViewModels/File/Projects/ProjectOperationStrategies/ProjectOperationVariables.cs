/*
 * Keys for the boolean options stored in a project operation context.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies
{
    public enum ProjectOperationVariables
    {
        ExportAttachments,
        ExportProjectSavePoints
    }
}
