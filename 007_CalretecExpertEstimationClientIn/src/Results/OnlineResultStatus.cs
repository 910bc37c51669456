namespace Calretec.ExpertEstimation.ClientInfrastructure.Results;

/// <summary>   Values that represent OnlineResultStatus. </summary>
public enum OnlineResultStatus
{
    /// <summary>
    /// Success is 0, so an unset OnlineResultStatus value reads as Success.
    /// </summary>
    Success,
    Warning
}
