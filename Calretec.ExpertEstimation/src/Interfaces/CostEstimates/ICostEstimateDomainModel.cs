/*
 * A cost estimate with its lines, calculation mode, what it represents, and its question and
 * managed defines; lines can be inserted one at a time or all removed together.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces.CostEstimates
{
    public interface ICostEstimateDomainModel : IIdentifiable
    {
        IEnumerable<ICostEstimateLineDomainModel> Lines { get; }
        CostEstimateCalculationMode Mode { get; set; }
        EstimateRepresents EstimateRepresents { get; set; }
        IQuestionDefinesDomainModel QuestionDefines { get; }
        CostEstimate.IManagedDefinesDomainModel ManagedDefines { get; }

        void RemoveAllLines(Guid projectId);
        /// <summary>
        /// Mode also has a public setter, so it can change without going through this method.
        /// </summary>
        void SetMode(CostEstimateCalculationMode mode);
        void InsertLine(ICostEstimateLineDomainModel line);
    }
}
