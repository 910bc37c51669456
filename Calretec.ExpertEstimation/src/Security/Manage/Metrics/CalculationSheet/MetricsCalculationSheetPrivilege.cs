/*
 * Declares six privilege types for the metric calculation sheet. Each is an empty ProjectPrivilege
 * subclass whose only content is a PrivilegeMetaData attribute pairing a GUID string with a
 * display name.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Manage.Metrics.CalculationSheet
{
    [PrivilegeMetaData("{E3D36AA8-8DBF-42BC-AF6B-DD6B234A1AAE}", "Add Line")]
    public class AddLinePrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{0543E3CD-47A2-4429-8472-10E14131E3C0}", "Copy Metric Calculation Sheet")]
    public class CopyPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{2E1A7234-2528-40E4-B83B-81DA9A09B948}", "Edit Calculation Sheet Lines")]
    public class EditCalculationSheetLinesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// OverheadCostSchedule declares another GoToDefinitionPrivilege with a different GUID string,
    /// so any code naming this class must resolve it through this namespace.
    /// </summary>
    [PrivilegeMetaData("{C145D26C-B367-4DF7-A184-EDABB5DEEB6E}", "Go to Definition")]
    public class GoToDefinitionPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{D0229C9A-EAC5-4E76-B537-268B5F0528CB}", "Insert Line")]
    public class InsertLinePrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{A6F9C504-CD4F-4A64-8066-433F1E6BBC8B}", "Insert Multiple Lines")]
    public class MultiInsertLinePrivilege : ProjectPrivilege
    {
    }
}
