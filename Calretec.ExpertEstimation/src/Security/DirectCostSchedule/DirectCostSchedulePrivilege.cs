using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.DirectCostSchedule
{
    /// <summary>
    /// Privilege that determines if the user can edit the Direct Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{5B2E8F3A-71C4-4D9E-A6B0-93E1C7D42F58}",
        "Edit Direct Cost Schedule")]
    public class EditDirectCostSchedulePrivilege : ProjectPrivilege
    {
    }
}
