/*
 * Holds the state shared by every line in one take-off set calculation: its identifier, variables,
 * all line results, message source, line formula executor and message list. The line contexts read
 * Variables and AllLines from here. Messages are appended to the list passed to the constructor,
 * so the caller sees them in its own collection.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Calculations.Calculators;

namespace Calretec.ExpertEstimation.Calculations.Contexts;

public class TakeOffCalculationContext : ITakeOffCalculationContext
{
    public TakeOffCalculationContext(
        Guid contextId,
        string takeoffSetName,
        Variables variables,
        IEnumerable<ITakeOffLineCalculationResult> allLines,
        ProjectMessageSource projectMessageSource,
        ITakeOffLineFormulaExecutor lineFormulaExecutor,
        IList<ProjectMessage> projectMessages)
    {
        ContextId = contextId;
        Variables = variables;
        TakeoffSetName = takeoffSetName;
        AllLines = allLines;
        ProjectMessageSource = projectMessageSource;
        LineFormulaExecutor = lineFormulaExecutor;
        ProjectMessages = projectMessages;
    }

    public Guid ContextId { get; private set; }

    public Variables Variables { get; private set; }

    /// <summary>
    /// This is the only property with a public setter, so the executor can be replaced after
    /// construction.
    /// </summary>
    public ITakeOffLineFormulaExecutor LineFormulaExecutor { get; set; }

    public string TakeoffSetName { get; private set; }
    public IEnumerable<ITakeOffLineCalculationResult> AllLines { get; private set; }
    public ProjectMessageSource ProjectMessageSource { get; private set; }
    public IList<ProjectMessage> ProjectMessages { get; private set; }

    /// <summary>
    /// The message is added to the caller-supplied list itself.
    /// </summary>
    public void AddProjectMessage(ProjectMessage message)
    {
        ProjectMessages.Add(message);
    }
}
