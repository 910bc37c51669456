/*
 * Gives an Assembly its own wrapper type, keeping the reference passed at construction unchanged
 * afterwards.
 */
using System.Reflection;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
    public class FunctionContainingAssembly
    {
        public FunctionContainingAssembly(Assembly assembly)
        {
            Assembly = assembly;
        }

        public Assembly Assembly { get; private set; }
    }
}
