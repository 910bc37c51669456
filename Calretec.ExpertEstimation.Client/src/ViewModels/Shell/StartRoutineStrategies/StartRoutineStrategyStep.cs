/*
 * Names each step a start routine strategy can report through its Step property, covering project
 * and privilege checks, linked project validation, loading, messaging, alerts and cancellation
 * checks.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    public enum StartRoutineStrategyStep
    {
        HasCurrentProject,
        HasSecurityPrivilegeToOpenProject,
        SubscribeToClientMessageSubcriptionManager,
        CheckForNoProjectName,
        PublishWorkspaceLoadedMessage,
        ValidateLinkedProjects,
        ShowLoading,
        LoadProviders,
        ShowOpeningNote,
        ShowWorkflow,
        ProjectOpenedAlert,
        LoadProjectMessages,
        LoadCalculationStatus,
        ValidateLinkedProjectAccess,
        CheckForCancelation,
    }
}
