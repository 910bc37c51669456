/*
 * Project privilege for viewing subcontractor comparison details, registered in
 * ProjectPrivilegeTypes by its GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{62064383-0C85-49EF-A74E-89A6CF5183D0}", "View Subcontractor Comparison Details")]
    public class ViewSubcontractorComparisonDetailsPrivilege : ProjectPrivilege
    {
    }
}
