using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Spreadsheets.Spreadsheets
{
    /// <summary>
    /// Privilege that determines if the user can substitute the Spreadsheets linked to elements (Spreadsheets).
    /// </summary>
    [PrivilegeMetaData("{29AC7B69-E081-49F4-9251-83A501BB93DF}", "Substitute Spreadsheets")]
    public class SubstituteSpreadsheetsPrivilege : ProjectPrivilege
    {
    }
}
