namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Members count up from 0 in declaration order, from Calculating to Ready; Pending (a
    /// context not yet started) was added after them, so the sent numbers stay the same.
    /// </summary>
    public enum CalculationStatus
    {
        Calculating,

        Persisting,

        Ready,

        Pending = 3
    }
}
