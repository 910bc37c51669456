/*
 * Holds a versioned list of question defines and builds each define model through an injected
 * factory. The constructor rejects a null list DTO with ExpertEstimationException, then fills
 * Defines by calling UpdateQuestionDefines, which later callers can use to replace the whole list.
 */
using System.Linq;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public class QuestionDefinesDataModel : IQuestionDefinesDataModel
    {
        public delegate QuestionDefinesDataModel Factory(QuestionDefineListDto questionDefinesDto);

        private readonly QuestionDefineDataModel.Factory _questionDefineDataModelFactory;

        public QuestionDefinesDataModel(
            QuestionDefineDataModel.Factory questionDefineDataModelFactory,
            QuestionDefineListDto questionDefinesDto)
        {
            if (questionDefinesDto == null)
            {
                throw new ExpertEstimationException(
                    $"Question Defines Data Model must be built from an existing Question Defines data source.");
            }

            // Must be assigned before UpdateQuestionDefines runs, because that method calls this
            // factory.
            _questionDefineDataModelFactory = questionDefineDataModelFactory;
            VersionHash = questionDefinesDto.VersionHash;
            UpdateQuestionDefines(questionDefinesDto.QuestionDefines);
        }

        /// <summary>
        /// Set only at construction; UpdateQuestionDefines replaces Defines but leaves this value
        /// unchanged.
        /// </summary>
        public int VersionHash { get; }

        public IEnumerable<IQuestionDefine> Defines { get; private set; }

        /// <summary>
        /// Replaces the whole list rather than merging. A null or empty input gives an empty array,
        /// so Defines is not null after any call.
        /// </summary>
        public void UpdateQuestionDefines(IEnumerable<QuestionDefineDto> defineDtos)
        {
            var defines = defineDtos.IsNullOrEmpty()
                ? new QuestionDefineDataModel[0]
                : defineDtos.Select(d => _questionDefineDataModelFactory(d)).ToArray();
            
            Defines = defines;
        }
    }
}
