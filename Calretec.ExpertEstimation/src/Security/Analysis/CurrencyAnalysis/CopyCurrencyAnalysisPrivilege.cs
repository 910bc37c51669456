using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.CurrencyAnalysis
{
    /// <summary>
    ///  Grants the user permission to copy the content of the currency analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{1953D3A5-F57A-4DF2-B536-247BBCAEEA10}",
        name: "Copy Currency Analysis"
    )]

    public class CopyCurrencyAnalysisPrivilege : ProjectPrivilege
    {
    }
}
