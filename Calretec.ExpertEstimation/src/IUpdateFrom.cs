/*
 * Contravariant in T, so an IUpdateFrom of a base type can stand in for one of a derived type.
 */
namespace Calretec.ExpertEstimation
{
    public interface IUpdateFrom<in T>
    {
        void UpdateFrom(T item);
    }
}
