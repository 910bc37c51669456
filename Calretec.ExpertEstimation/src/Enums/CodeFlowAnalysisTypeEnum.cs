/*
 * Kinds of item a code flow analysis works by, numbered 0 to 2; Activity has no caption.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CodeFlowAnalysisTypeEnum
    {
        [Description("Code Set")] CodeSet = 0,
        [Description("Schedule Item")] ScheduleItem = 1,
        Activity = 2
    }





}
