/*
 * Compares clipboard defines by value: two are equal when Name, Scope, Description, Reference and
 * Value all match. The hash mixes the same five fields, so equal defines hash alike.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using System.Collections;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Comparers
{
    public class ReferencedDefineClipboardModelComparer : IEqualityComparer<ReferencedDefineClipboardModel>
    {
        public bool Equals(ReferencedDefineClipboardModel? x, ReferencedDefineClipboardModel? y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // After the reference check, exactly one side being null means the two are unequal.
            if (x == null)
                return false;

            if (y == null)
                return false;

            return x.Name == y.Name &&
                x.Scope == y.Scope &&
                x.Description == y.Description &&
                x.Reference == y.Reference &&
                x.Value == y.Value;
        }

        public int GetHashCode(ReferencedDefineClipboardModel obj)
        {
            // A null Description or Reference hashes as 1. Name is read without a null check, so
            // it must be set.
            int hash = obj.Name.GetHashCode()
                .ShiftAndWrapHashCode(obj.Scope.GetHashCode())
                .ShiftAndWrapHashCode(obj.Description?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.Reference?.GetHashCode() ?? 1)
                .ShiftAndWrapHashCode(obj.Value.GetHashCode());

            return hash;
        }
    }
}
