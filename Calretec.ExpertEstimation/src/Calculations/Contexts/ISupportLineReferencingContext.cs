/*
 * Resolves a named variable against a line number to a nullable decimal.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ISupportLineReferencingContext
    {
        decimal? ResolveLineReferences(string variableName, int lineNumber);
    }
}
