/*
 * Exposes one parameterless Cleanup method that returns nothing.
 */
namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public interface ICleanupUnrelatedNodeSecurity
    {
        void Cleanup();
    }
}
