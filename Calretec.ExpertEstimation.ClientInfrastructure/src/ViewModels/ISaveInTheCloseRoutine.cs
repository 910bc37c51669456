namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// This is used for screens that need to save the dirty state when the application is closed.
    /// </summary>
    public interface ISaveInTheCloseRoutine
    {
        /// <summary>
        /// This can be set so the routine knows execution has begun and can avoid saving a second
        /// time.
        /// </summary>
        bool CloseRoutineStartedExecution { get; set; }
        bool IsDirty { get; }
    }
}
