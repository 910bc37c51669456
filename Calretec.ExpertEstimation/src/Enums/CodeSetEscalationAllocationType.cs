/*
 * Ways escalation is treated for a code set. NotIncluded is 0 and so the default, and the two
 * other members either follow configured allocations or send escalation to one code.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CodeSetEscalationAllocationType
    {
        [Description("Not to be included")] NotIncluded = 0,
        [Description("Included based on configured allocations")] UseCodeAllocation = 1,
        [Description("Assigned to a specific code")] AssignEscalationToSpecificCode = 2
    }
}
