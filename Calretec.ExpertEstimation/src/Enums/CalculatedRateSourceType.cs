/*
 * None is 0; Quoter, Highest and Lowest follow implicitly as 1, 2 and 3.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum CalculatedRateSourceType
    {
        None = 0,
        Quoter,
        Highest,
        Lowest
    }
}
