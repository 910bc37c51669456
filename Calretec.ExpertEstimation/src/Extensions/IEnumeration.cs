/*
 * Declares a read-only integer Id for implementers to expose.
 */
namespace Calretec.ExpertEstimation.Extensions
{
    public interface IEnumeration
    {
        int Id { get; }
    }
}
