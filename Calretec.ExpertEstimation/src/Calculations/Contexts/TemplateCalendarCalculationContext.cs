/*
 * Carries the fixed inputs for calculating one template calendar: an identifier, a parent code, a
 * lookup of decimal factors keyed by Guid, all line results, and a message source and message
 * list. Every property is get-only and assigned once in the constructor. The dictionary and lists
 * are kept by reference, so later changes made by the caller remain visible through this context.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Contexts;

public class TemplateCalendarCalculationContext : ITemplateCalendarCalculationContext
{
    public TemplateCalendarCalculationContext(Guid contextId,
                                              string parentCode,
                                              Dictionary<Guid, decimal> classificationFactorLookups,
                                              IEnumerable<ITemplateCalendarLineCalculationResult> allLines,
                                              ProjectMessageSource projectMessageSource,
                                              IList<ProjectMessage> projectMessages)
    {
        ContextId               = contextId;
        ParentCode              = parentCode;
        ClassificationFactorLookups = classificationFactorLookups;
        AllLines                = allLines;
        ProjectMessageSource    = projectMessageSource;
        ProjectMessages         = projectMessages;
    }

    /// <summary>
    /// The properties cannot be reassigned, but the collections they expose can still be modified.
    /// Messages are added through the ProjectMessages list itself, because this class has no add
    /// method.
    /// </summary>
    public Guid                                                     ContextId              { get; }
    public string                                                   ParentCode             { get; }
    public Dictionary<Guid, decimal>                                ClassificationFactorLookups { get; }
    public IEnumerable<ITemplateCalendarLineCalculationResult>      AllLines               { get; }
    public ProjectMessageSource                                     ProjectMessageSource   { get; }
    public IList<ProjectMessage>                                    ProjectMessages        { get; }
}
