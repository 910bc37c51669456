/*
 * Holds everything decided about one clashing pasted resource. The constructor creates every
 * collection empty, and since the properties have no setters, callers fill these instances in
 * place rather than replacing them. Resolution starts null and is set from outside.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// A pasted resource that clashes with a project resource, with the decision for it and the
    /// clashes found among the items it depends on.
    /// </summary>
    public class ResourceConflictDecisions
    {
        /// <summary>
        /// The conflict is stored as given, without a null check.
        /// </summary>
        public ResourceConflictDecisions(ResourceConflictDto resourceConflict)
        {
            ResourceConflict = resourceConflict;
            Currencies = new Dictionary<ProjectCurrencyResolutionDto, CurrencyResolutionDecision?>();
            Templates = new Dictionary<ResourceTemplateConflictDto, TemplateResolutionDecision?>();
            Globals = new Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>();
            // Only the outer dictionaries are created here; whoever adds an outer key must supply
            // its inner dictionary.
            TemplateGlobals = new Dictionary<string, Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>>();
            NonConflictingTemplateGlobals = new Dictionary<string, Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>>();
            NonConflictingGlobals = new Dictionary<string, ReferencedDefineClipboardModel>();
            // Unlike the other maps, the values here are non-nullable, so every question define
            // entry carries a decision.
            ResourceQuestionDefines = new Dictionary<string, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>>();
            TakeOffs = new Dictionary<TakeOffSetResolutionDto, TakeOffSetResolutionDecision?>();
            NonConflictingTakeOffs = new Dictionary<string, TakeOffSetClipboardModel>();
        }

        public ResourceConflictDto ResourceConflict { get; }

        /// <summary>
        /// Null until the user chooses; the default resource decision applies meanwhile.
        /// </summary>
        public ResourceResolutionDecision? Resolution { get; set; }

        public Dictionary<ProjectCurrencyResolutionDto, CurrencyResolutionDecision?> Currencies { get; }
        public Dictionary<ResourceTemplateConflictDto, TemplateResolutionDecision?> Templates { get; }
        public Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?> Globals { get; }
        public Dictionary<string, Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>> TemplateGlobals { get; }
        public Dictionary<string, Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>> NonConflictingTemplateGlobals { get; }
        public Dictionary<string, ReferencedDefineClipboardModel> NonConflictingGlobals { get; }
        public Dictionary<string, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>> ResourceQuestionDefines { get; }
        public Dictionary<TakeOffSetResolutionDto, TakeOffSetResolutionDecision?> TakeOffs { get; }
        public Dictionary<string, TakeOffSetClipboardModel> NonConflictingTakeOffs { get; }
    }
}
