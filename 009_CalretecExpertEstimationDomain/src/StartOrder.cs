namespace Calretec.ExpertEstimation.Domain
{
    /// <summary>
    /// Explicit values keep each member's number fixed even if members are reordered.
    /// </summary>
    public enum StartOrder
    {
        DatabaseLoader = 0,
        RootAggregateCreator = 1,
        PreStartChecks = 2,
        DontCare = 3
    }
}
