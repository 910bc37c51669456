/*
 * One project operation: Execute runs it against the shared context and returns a bool, and the
 * operation is tagged with its type and the selection kinds it supports.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies
{
    public interface IProjectOperationStrategy
    {
        bool Execute(IProjectOperationContext context);

        ProjectOperationType OperationType { get; }

        ProjectSelectionType ProjectSelectionType { get; }
    }
}
