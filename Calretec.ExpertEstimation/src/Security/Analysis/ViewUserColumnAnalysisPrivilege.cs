using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the user defined schedule column analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{2692D9B3-67BF-471C-BD07-A31CFDC897FA}",
        name: "View User Defined Schedule Column Analysis"
    )]

    public class ViewUserColumnAnalysisPrivilege : ProjectPrivilege
    {
    }
}
