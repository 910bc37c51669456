/*
 * Shortcut for comparing two objects of the same type with the two-type ObjectComparer.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Utils
{
    public abstract class ObjectComparer<TComparableObject> : ObjectComparer<TComparableObject, TComparableObject>
    {
    }
}
