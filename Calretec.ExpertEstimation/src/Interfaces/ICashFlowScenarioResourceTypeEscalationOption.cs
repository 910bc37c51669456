/*
 * One dated percentage change for escalation, with a comment.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICashFlowScenarioResourceTypeEscalationOption
    {
        DateTime Date { get; }
        decimal PercentChange { get; }
        string Comment { get; }
    }
}
