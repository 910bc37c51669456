using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.DirectCostSchedule
{
    /// <summary>
    /// Privilege that determines if the user can copy Direct Cost Schedule (Direct Cost Schedule).
    /// </summary>
    [PrivilegeMetaData("{EE6E12EE-C26D-44C2-A4C1-2971BB2B0C7B}", "Copy Direct Cost Schedule")]
    public class CopyDirectCostSchedulePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can go To Line (Direct Cost Schedule).
    /// </summary>
    [PrivilegeMetaData("{CB86E7CF-4767-4A2E-B850-A5F1B029E39B}", "Go To Line")]
    public class GoToLinePrivilege : ProjectPrivilege
    {
    }
}
