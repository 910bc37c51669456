/*
 * The two display modes for the resource tree, each with a Description caption.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

public enum ResourceUsageDisplayModes
{
    [Description("Resource Usages")]
    Usages,
    [Description("Resource Assignments")]
    Assignments
}
