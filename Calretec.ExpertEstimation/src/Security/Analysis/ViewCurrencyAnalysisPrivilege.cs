using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis
{
    /// <summary>
    /// Grants the user permission to view the currency analysis.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{AEC9918C-34A4-41DD-9155-4C5B86C0749D}",
        name: "View Currency Analysis"
    )]

    public class ViewCurrencyAnalysisPrivilege : ProjectPrivilege
    {
    }
}
