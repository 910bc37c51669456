using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Spreadsheets.Spreadsheets
{
    /// <summary>
    /// Privilege that determines if the user can copy Spreadsheets (Spreadsheets).
    /// </summary>
    [PrivilegeMetaData("{BAB9237E-6FBC-4D57-BE3F-69B027678052}", "Copy Spreadsheets")]
    public class CopySpreadsheetsPrivilege : ProjectPrivilege
    {
    }
}
