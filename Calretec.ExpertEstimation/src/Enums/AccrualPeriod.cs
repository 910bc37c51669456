/*
 * Accrual periods Week, Month and Year, numbered 0, 1 and 2 in declaration order.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum AccrualPeriod
    {
        Week,

        Month,

        Year
    }
}
