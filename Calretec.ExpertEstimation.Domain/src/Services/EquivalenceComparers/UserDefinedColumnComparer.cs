/*
 * Compares two user-defined columns by description, name and reference through the inherited
 * CompareInternal; description alone is passed without the trailing true argument that name and
 * reference get.
 */
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Services.EquivalenceComparers
{
    public class UserDefinedColumnComparer : ObjectComparer<IUserDefinedColumn>
    {
        public override void Compare(IUserDefinedColumn comparison, IUserDefinedColumn control)
        {
            CompareInternal("Description", comparison.Description, control.Description);
            CompareInternal("Name", comparison.Name, control.Name, true);
            CompareInternal("Reference", comparison.Reference, control.Reference, true);
        }
    }
}
