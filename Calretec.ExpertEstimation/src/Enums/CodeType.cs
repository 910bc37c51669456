/*
 * Kinds of code, implicitly numbered 0 to 4, with Standard as the default.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum CodeType
    {
        Standard,
        Misallocation,
        Root,
        AdministrationOverheadCost,
        AccountCode
    }
}
