/*
 * Cost estimate with a read-only collection of lines, settable mode and represents values, and
 * question and managed defines. Lines can be looked up by Guid or by line number.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostEstimate : IEntity, IGetPersisted
    {
        IReadOnlyCollection<ICostEstimateLine> Lines { get; }
        CostEstimateCalculationMode Mode { get; set; }
        EstimateRepresents EstimateRepresents { get; set; }
        IQuestionDefines QuestionDefines { get; }
        IManagedDefines ManagedDefines { get; }
        ICostEstimateLine GetLineById(Guid id);
        ICostEstimateLine GetLineByNumber(int lineNumber);
    }
}
