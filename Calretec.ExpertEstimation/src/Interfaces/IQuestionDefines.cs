namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Dtos.CostEstimates;

    /// <summary>
    /// Question defines interface.
    /// </summary>
    public interface IQuestionDefines : IGetPersisted
    {
        /// <summary>
        /// Gets the collection of <see cref="IQuestionDefine"/>.
        /// </summary>
        IEnumerable<IQuestionDefine> Defines { get; }

        /// <summary>
        /// Updates the question defines.
        /// </summary>
        /// <param name="defines">The collection of <see cref="QuestionDefineDto"/>.</param>
        void UpdateQuestionDefines(IEnumerable<QuestionDefineDto> defines);
    }
}
