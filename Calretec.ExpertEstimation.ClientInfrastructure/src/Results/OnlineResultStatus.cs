namespace Calretec.ExpertEstimation.ClientInfrastructure.Results;

/// <summary>   Values that represent OnlineResultStatus. </summary>
public enum OnlineResultStatus
{
    /// <summary>
    /// Success is 0, so an unset OnlineResultStatus value reads as Success.
    /// </summary>
    Success,
    Warning,
    /// <summary>
    /// The screen could not go back online as it was (e.g. its lock was taken or its data changed
    /// meanwhile); its data has been reloaded from the server.
    /// </summary>
    Error
}
