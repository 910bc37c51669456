/*
 * Project privilege for viewing the subcontractor comparison analysis, registered under its own
 * GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.Analysis
{
    [PrivilegeMetaData("{61900D2F-7555-462E-837C-4989E96E9CC4}", "View Analyse Subcontractor Comparison")]
    public class ViewAnalyseSubcontractorComparisonPrivilege : ProjectPrivilege
    {
    }
}
