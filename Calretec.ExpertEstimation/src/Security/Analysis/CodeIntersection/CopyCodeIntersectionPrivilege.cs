using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Analysis.CodeIntersection
{
    /// <summary>
    ///  Grants the user permission to copy the content of the code intersection analysis to the clipboard.
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{C824A0F6-7A04-44FC-9877-047E4C9C12A8}",
        name: "Copy Code Intersection"
    )]

    public class CopyCodeIntersectionPrivilege : ProjectPrivilege
    {
    }
}
