using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions
{
    /// <summary>
    /// An action whose tool tip tells what it does or why it cannot run now.
    /// </summary>
    public interface IActionWithTooltip
    {
        string ToolTip { get; }
    }

    /// <summary>
    /// An action that runs at once and cannot be undone.
    /// </summary>
    public interface IDirectAction
    {
        bool CanExecute { get; }

        void Execute(Action onCompletion = null, bool forceActionToForeground = false);
    }

    /// <summary>
    /// An action that builds an operation the user can undo.
    /// </summary>
    public interface IReversibleAction
    {
        bool CanExecute { get; }

        bool Confirm();

        IReversibleOperation BuildOperation();

        void Execute(Action<IReversibleOperation> onCompletion = null);
    }
}
