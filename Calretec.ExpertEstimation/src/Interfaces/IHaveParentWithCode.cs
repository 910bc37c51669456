/*
 * Exposes the parent's code as a read-only string.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveParentWithCode
    {
        string ParentCode { get; }
    }
}
