namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    /// <summary>
    /// A context that allows variable resolution - variables being properties of this object and potentially
    ///  be sourced/reference by the formuala so that the formula can reference/use them.
    /// </summary>
    public interface ISupportVariablesContext
    {
        /// <summary>
        /// Resolve a variable to its value. If the value doesn't exist then you should return null
        /// and let a downstream formula fail if it tries to use the variable.
        /// </summary>
        /// <param name="variableName">The variable name to reference.</param>
        /// <returns>The value of the specified variable, if it can be resolved, </returns>
        decimal? Resolve(string variableName);
    }
}
