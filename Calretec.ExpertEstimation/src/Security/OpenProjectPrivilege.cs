/*
 * Project privilege for opening a project, identified by a fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security
{
    [PrivilegeMetaData("{82ECE39C-9BD4-464F-9728-222FE68976CA}", "Open Project")]
    public class OpenProjectPrivilege : ProjectPrivilege
    {
    }
}
