using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// The exception thrown when <see cref="ICompiledFormula.ExecutionFormula"/> is null.
    /// </summary>
    public class CompiledFormulaIsNullException : Exception
    {
        /// <summary>
        /// The message is fixed and carries no formula details, so the caller must log any context
        /// it needs.
        /// </summary>
        private const string MessageTemplate = "The Compiled Formula was null after being evaluated.";

        /// <summary>
        /// Initializes a new instance of the <see cref="CompiledFormulaIsNullException"/> class.
        /// </summary>
        public CompiledFormulaIsNullException()
            : base(MessageTemplate)
        {
        }
    }
}
