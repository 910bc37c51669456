namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Members count up from 0 in declaration order, from Calculating to Ready.
    /// </summary>
    public enum CalculationStatus
    {
        Calculating,

        Persisting,

        Ready
    }
}
