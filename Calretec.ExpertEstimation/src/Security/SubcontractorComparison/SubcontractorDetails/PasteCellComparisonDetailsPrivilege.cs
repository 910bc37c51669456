/*
 * Project privilege for pasting a cell into subcontractor comparison details, registered in
 * ProjectPrivilegeTypes by GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails
{
    [PrivilegeMetaData("{BB38D9F8-D453-4F1C-BB08-16A58B532CEC}", "Paste Cell Subcontractor Comparison Details")]
    public class PasteCellComparisonDetailsPrivilege : ProjectPrivilege
    {
    }
}
