namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums
{
    /// <summary>
    /// Events of the client the user can attach a sound to (audio options).
    /// </summary>
    public enum AudibleAction
    {
        None
    }

    /// <summary>
    /// The sound samples shipped as resources under Sounds (matched by name); None plays nothing.
    /// </summary>
    public enum AudioSample
    {
        None
    }

    /// <summary>
    /// Where a provider of online information (e.g. the knowledge base) is in loading it.
    /// </summary>
    public enum OnlineInformationLoadedStatus
    {
        Initial,
        Loading,
        Loaded,
        Failed
    }
}
