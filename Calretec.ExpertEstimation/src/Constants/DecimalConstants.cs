namespace Calretec.ExpertEstimation.Constants
{
    /// <summary>
    /// Decimal values shared by the calculations.
    /// </summary>
    public static class DecimalConstants
    {
        public const decimal One = 1m;
    }
}
