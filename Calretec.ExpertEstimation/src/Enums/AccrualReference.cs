/*
 * Accrual reference points Start (0) and Finish (1), numbered in declaration order.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum AccrualReference
    {
        Start,

        Finish
    }
}
