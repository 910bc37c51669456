/*
 * Project privilege for an import into take-off sets, keyed by its fixed GUID.
 */
using System.Linq;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{3031d6b4-594a-4aeb-9b18-418edd4c582e}", "Import from AGTEK")]
    public class AgtekImportPrivilege : ProjectPrivilege
    {
    }
}
