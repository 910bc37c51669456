using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.UserColumns
{
    /// <summary>
    /// Grants the user permission to copy the content of the user defined schedule column analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{03853B07-5646-4578-B7B6-6914A44C8CEB}",
        name: "Copy User Column Analysis"
    )]

    public class CopyUserColumnAnalysisPrivilege : ProjectPrivilege
    {
        }
}
