using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.OverheadCostSchedule
{
    /// <summary>
    /// Privilege that determines whether or not the Notepad note can be added from the OCS.
    /// </summary>
    [PrivilegeMetaData("{4F296366-8CB5-42C7-BEF0-2AA988AB5025}", "Add Item Note")]
    public class AddItemNotePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can add a line to the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{3D4B447E-50A2-408A-A78A-FBE3A2728E89}", "Add line")]
    public class AddLinePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can check (hide) a line on the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{DAC6CB45-D973-4D0E-AD30-504ECC8F6ABC}", "Check Item")]
    public class CheckItemPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can clear cost estimate lines from the Overhead Cost
    /// Schedule.
    /// </summary>
    [PrivilegeMetaData("{E05DA9A2-3C45-420E-83B7-5A5DA2DC2CA4}", "Clear Cost Estimate Lines")]
    public class ClearCostEstimateLinesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can clone a resource on the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{469AA028-DC5D-42DE-B6A1-0703A8C31979}", "Clone Resource")]
    public class CloneResourcePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can copy an estimate to the Overhead Cost Schedule
    /// </summary>
    [PrivilegeMetaData("{6BF57229-00DF-428D-86F2-B8092A5CD0F7}",
        "Copy Overhead Cost Schedule")]
    public class CopyOverheadCostSchedulePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can rearrange Overhead Cost Schedule items by drag and
    /// drop.
    /// </summary>
    [PrivilegeMetaData("{CACADF6E-31AD-4A7B-9E6D-86BB4A093260}", "Drag and Drop")]
    public class DragAndDropPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{CEF3BC77-8F68-483D-BB95-7FA249F53964}",
        "Edit Overhead Cost Schedule")]
    public class EditOverheadCostSchedulePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit a resource on the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{0815A574-60BA-4CDE-A162-DB53AA307071}", "Edit Resource")]
    public class EditResourcePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can toggle the "Exclude from Project" checkbox on the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{8E4C5A29-79BF-42FC-BE3C-447668EF304A}", "Exclude From Project")]
    public class ExcludeFromProjectPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can finish an item on the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{03E9747B-FA16-4567-B18D-D0F40D51DBC9}", "Finish Item")]
    public class FinishItemPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can jump from an Overhead Cost Schedule line to its
    /// definition. The calculation sheet has its own right with the same display name and a
    /// different identifier.
    /// </summary>
    [PrivilegeMetaData("{71D2D948-5ED0-402E-A2FA-DD912E3F3608}", "Go to Definition")]
    public class GoToDefinitionPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can jump to a given line of the Overhead Cost
    /// Schedule.
    /// </summary>
    [PrivilegeMetaData("{D884DC75-567B-4A0E-8251-1713BCF6D8D2}", "Go To Line")]
    public class GoToLinePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can indent an item in the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{FF2F71F5-B6F5-426E-93CC-E339E213598B}", "Indent Item")]
    public class IndentItemPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can insert a single item. The class is named
    /// InsertLinePrivilege while the display name says "Insert Item".
    /// </summary>
    [PrivilegeMetaData("{80EBC26F-AE30-4787-A8EE-90BD88A7F9E6}", "Insert Item")]
    public class InsertLinePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can set bold text on an Overhead Cost Schedule item.
    /// </summary>
    [PrivilegeMetaData("{B4DE4C7B-A8EC-49D3-A131-091CECE08015}", "Bold")]
    public class IsBoldPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can highlight an item in the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{6A909F45-1D6D-45B4-B352-5236ACB925AC}", "Highlight")]
    public class IsHighlightPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can set italic text on an Overhead Cost Schedule item.
    /// </summary>
    [PrivilegeMetaData("{BC2B8273-96D1-4EC8-A01A-D4DB259FF42C}", "Italics")]
    public class IsItalicsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can underline an Overhead Cost Schedule item.
    /// </summary>
    [PrivilegeMetaData("{583C444E-CE3B-4D97-82CC-0BC5DAF14A06}", "Underline")]
    public class IsUnderlinePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can insert several lines at once, as distinct from
    /// InsertLinePrivilege.
    /// </summary>
    [PrivilegeMetaData("{602156BB-4DEB-4143-9D1E-D95F64F6713B}", "Insert Multiple Lines")]
    public class MultiInsertLinePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can open the Data Relay for editing its default Cost Price and Sales Price
    /// </summary>
    [PrivilegeMetaData("{8A8C5A27-4F85-496E-91B6-17D6A727DDF3}",
        "Open Data Relay")]
    public class OpenDataRelayPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can outdent an item in the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{40DE629D-8021-4786-A5C4-338A3E43FD45}", "Outdent Item")]
    public class OutdentItemPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can paste into a single cell of the Overhead Cost
    /// Schedule.
    /// </summary>
    [PrivilegeMetaData("{50AB0EE2-0D64-4491-8CA1-6D6EEA335455}", "Paste Cell")]
    public class PasteCellPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can paste a cost estimate into the Overhead Cost
    /// Schedule. The templates namespace declares a class of the same name with its own identifier.
    /// </summary>
    [PrivilegeMetaData("{E7102E3C-23F2-4A89-832D-A06BC2DB656B}", "Paste Cost Estimate")]
    public class PasteCostEstimatePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can paste on the Overhead Cost Schedule. Classes named
    /// PastePrivilege also exist in the Matrices, templates and metrics namespaces, each with its
    /// own identifier, so the namespace decides which right is checked.
    /// </summary>
    [PrivilegeMetaData("{6125132D-830E-4B7F-A97E-38667398E684}", "Paste")]
    public class PastePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can redo on the Overhead Cost Schedule. Each area
    /// declares its own RedoPrivilege with a distinct identifier, so they are granted separately.
    /// </summary>
    [PrivilegeMetaData("{9045A412-D796-46C3-8D1D-6B0E05C2FCC2}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can remove a note from an Overhead Cost Schedule item,
    /// the counterpart of AddItemNotePrivilege.
    /// </summary>
    [PrivilegeMetaData("{EC1BC68B-1BE1-44FD-9436-27708DD16542}", "Remove Item Note")]
    public class RemoveItemNotePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can remove lines from the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{5E2D9422-409B-45F6-BE7F-EE0A57C9A736}", "Remove Lines")]
    public class RemoveLinesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can undo on the Overhead Cost Schedule. It is separate
    /// from the UndoPrivilege classes of the matrices and metrics areas.
    /// </summary>
    [PrivilegeMetaData("{AD4267F5-A5E8-4724-8C85-D3F8031C8BE1}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can reopen a finished item, the counterpart of
    /// FinishItemPrivilege.
    /// </summary>
    [PrivilegeMetaData("{D87E7884-1665-4951-BAFD-AE207D45871F}", "Unfinish Item")]
    public class UnfinishItemPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can view the Overhead Cost Schedule.
    /// </summary>
    [PrivilegeMetaData("{ACB118A7-1E3F-4CFA-A708-912AD7C1160E}", "View Overhead Cost Schedule")]
    public class ViewOverheadCostSchedulePrivilege : ProjectPrivilege
    {
    }
}
