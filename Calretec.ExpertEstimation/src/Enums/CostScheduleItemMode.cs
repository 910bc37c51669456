/*
 * Modes of a cost schedule item, explicitly numbered 0 to 3.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum CostScheduleItemMode
    {
        Standard = 0,
        TextOnly =1,
        Formula = 2,
        Provisional = 3
    }
}
