/*
 * The two display modes for the matrix item tree, each with a Description caption.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

public enum MatrixUsageDisplayModes
{
    [Description("Matrix Item Usages")]
    Usages,
    [Description("Matrix Item Assignments")]
    Assignments
}
