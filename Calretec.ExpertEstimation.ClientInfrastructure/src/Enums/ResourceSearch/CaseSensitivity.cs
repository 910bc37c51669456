namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch
{
    /// <summary>
    /// Whether a resource search matches letters regardless of case.
    /// </summary>
    public enum CaseSensitivity
    {
        Insensitive,
        Sensitive
    }
}
