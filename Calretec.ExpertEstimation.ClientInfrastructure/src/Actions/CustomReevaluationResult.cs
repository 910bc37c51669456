/*
 * Outcome of a custom ribbon reevaluation: a true ReevaluationResult forces a notification, and
 * AfterNotifyActions then run in queue order.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions;

public class CustomReevaluationResult
{
    public bool ReevaluationResult { get; set; }
    public Queue<Action> AfterNotifyActions { get; set; } = new();
}
