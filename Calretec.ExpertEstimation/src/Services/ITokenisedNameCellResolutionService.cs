/*
 * Resolves named cells held in a context and returns a bool.
 */
namespace Calretec.ExpertEstimation.Services
{
    public interface ITokenisedNameCellResolutionService
    {
        bool ResolveNamedCells(TokenisedNameCellResolutionContextBase context);
    }
}
