/*
 * Three ways of timing payments, each explained in its Description: on a specific day each period,
 * at regular intervals from a start date, or on the day of usage.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum AccrualType
    {
        [Description("Process payments on a specific day each period")]
        Specific,

        [Description("Process payments at a regular interval from a given start date")]
        Regular,

        [Description("Process payments on the day of usage")]
        Immediate
    }
}
