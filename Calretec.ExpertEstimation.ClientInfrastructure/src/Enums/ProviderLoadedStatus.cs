namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums
{
    /// <summary>
    /// Where a data provider is in loading its data.
    /// </summary>
    public enum ProviderLoadedStatus
    {
        Initial,
        NotLoaded,
        Loading,
        Loaded,
        Failed
    }
}
