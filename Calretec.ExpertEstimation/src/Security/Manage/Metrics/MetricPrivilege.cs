/*
 * Declares the empty ProjectPrivilege subclasses for the metrics area. Each type adds no members,
 * and each differs from the others only by its class name and by the GUID string and display name
 * in its PrivilegeMetaData attribute.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Manage.Metrics
{
    [PrivilegeMetaData("{87C91C00-2F4D-4CB3-B0C8-CA86F04C8CA4}", "Add Metric")]
    public class AddMetricPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{1EB919DB-B88B-4D25-885B-0636B7FDFA38}", "Copy Metric")]
    public class CopyMetricPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{12EDCD9F-336A-4ED6-B307-32BAEF94550C}", "Edit Metric")]
    public class EditMetricPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{69A60764-5470-41BF-8F3E-37D491BB7801}", "Paste Cell")]
    public class PasteCellPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// PastePrivilege, RedoPrivilege and UndoPrivilege reuse class names also declared in
    /// namespaces such as Matrices.Matrices and OverheadCostSchedule. They remain distinct types
    /// with distinct GUID strings, so a file importing more than one of these namespaces must
    /// qualify the name.
    /// </summary>
    [PrivilegeMetaData("{B7B4A150-502F-4122-A190-3BCE5BA1486B}", "Paste")]
    public class PastePrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{523D5004-6C14-4163-A3C8-9A28AF2E46BA}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{356CBBF1-5EC6-4D26-9EC8-AD012C9709D0}", "Remove Metric")]
    public class RemoveMetricPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{7385AD9B-80FA-4C00-B476-693C5C91E96D}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{555E6136-192E-4EBA-8A13-5542039BB764}", "View Calculation Sheet")]
    public class ViewMetricCalculationSheetPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{DC49FCF2-21D2-4FB6-895C-672E903A5D37}", "View Metrics")]
    public class ViewMetricsPrivilege : ProjectPrivilege
    {
    }
}
