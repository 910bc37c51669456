namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    /// <summary>
    /// An editor whose user asked for its drop-down (e.g. Ctrl+Space) rather than typing.
    /// </summary>
    public interface IHaveUserRequestingPopupEvent
    {
        event EventHandler UserRequestingPopup;
    }

    /// <summary>
    /// An editor told when a function is picked from its drop-down.
    /// </summary>
    public interface IHandleFunctionSelect
    {
        event EventHandler<FunctionSelectedEventArgs> FunctionSelected;

        void OnFunctionSelected(string function);
    }

    /// <summary>
    /// An editor that knows when an item of its drop-down is being taken into its text.
    /// </summary>
    public interface IHaveSelectionStatus
    {
        bool IsItemBeingSelected { get; set; }
    }
}
