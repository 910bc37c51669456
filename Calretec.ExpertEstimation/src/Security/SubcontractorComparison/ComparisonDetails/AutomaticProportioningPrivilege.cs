/*
 * Project privilege for automatic proportioning in comparison details, keyed by its GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails
{
    [PrivilegeMetaData("{D2AF2B24-D251-4ED2-93AB-120067E16E0A}", "Automatic Proportioning")]
    public class AutomaticProportioningPrivilege : ProjectPrivilege
    {
    }
}
