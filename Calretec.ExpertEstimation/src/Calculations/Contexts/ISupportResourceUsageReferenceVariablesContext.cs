/*
 * Works like line referencing, but resolves a variable and a line number to a
 * ResourceUsageReference instead of a decimal.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ISupportResourceUsageReferenceVariablesContext
    {
        ResourceUsageReference ResolveResourceUsageReference(string variable, int lineNumber);
    }
}
