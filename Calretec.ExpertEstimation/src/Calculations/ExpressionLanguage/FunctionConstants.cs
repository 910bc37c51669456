/*
 * Each read of DefineFunctionNames returns a new two-name array, so changing one leaves other
 * callers unaffected.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    public static class FunctionConstants
    {
        public static string[] DefineFunctionNames => new []{ "define", "def" };
    }
}
