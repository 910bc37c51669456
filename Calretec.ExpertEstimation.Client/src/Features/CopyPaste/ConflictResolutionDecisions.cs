/*
 * Holds, for one paste, each kind of clash as a dictionary from the clash to a nullable decision,
 * the clash-free items in dictionaries keyed by string, and a default decision for each kind. The
 * constructor creates every dictionary and then copies the defaults: the shared ones first, then a
 * subclass's own through SetAdditionalDefaults. Extraction steps fill the dictionaries afterwards.
 * HasConflicts and ShouldShowWindow then decide whether the user is asked, and the paste builders
 * read the decisions and defaults back.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// The clashes found for one paste and the decision taken for each. A null decision means the
    /// user made no choice, and the matching Default*Decision applies.
    /// </summary>
    public abstract class ConflictResolutionDecisions
    {
        protected ConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope)
        {
            ResolutionScope = resolutionScope;
            // Copied here, so a later change to the defaults object does not reach this paste; the
            // property can still be set directly.
            DontShowModal = defaultDecisions.DontShowModal;

            // Every dictionary exists before the defaults are set. Their properties are get-only,
            // so code may fill the dictionaries but never replace them or set them to null.
            DependencyTree = new Dictionary<ResourceClipboardModel, ResourceConflictDecisions>();
            NonConflictingResources = new Dictionary<string, ResourceClipboardModel>();
            ConflictedTemplates = new Dictionary<ResourceTemplateConflictDto, TemplateResolutionDecision?>();
            NonConflictingTemplates = new Dictionary<string, ResourceTemplateClipboardModel>();
            ConflictedGlobals = new Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>();
            // Holds one inner dictionary per string key. An empty inner dictionary does not count
            // toward HasConflicts.
            ConflictedTemplateGlobals = new Dictionary<string, Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>>();
            NonConflictingGlobals = new Dictionary<string, ReferencedDefineClipboardModel>();
            ConflictedCurrencies = new Dictionary<ProjectCurrencyResolutionDto, CurrencyResolutionDecision?>();
            NonConflictingCurrencies = new Dictionary<string, ResourceCurrencyClipboardModel>();
            ConflictedTakeOffSets = new Dictionary<TakeOffSetResolutionDto, TakeOffSetResolutionDecision?>();
            NonConflictingTakeOffSets = new Dictionary<string, TakeOffSetClipboardModel>();
            // Unlike the global entries, any key here counts toward HasConflicts even with an
            // empty inner dictionary, and its decisions are not nullable.
            ResourceQuestionDefines = new Dictionary<string, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>>();
            ConflictedCarbonProfiles = new Dictionary<CarbonProfileResolutionDto, CarbonProfileResolutionDecision?>();
            NonConflictingCarbonProfiles = new Dictionary<string, CarbonProfileClipboardModel>();

            // Shared defaults come first, so SetAdditionalDefaults may read or replace them.
            // Because it is a virtual call in the constructor, it runs before the subclass
            // constructor body.
            SetDefaults(defaultDecisions);
            SetAdditionalDefaults(defaultDecisions);
        }

        /// <summary>
        /// Stored as given; the carbon profile subclass passes ResolutionScope.Default unless told
        /// otherwise.
        /// </summary>
        public ResolutionScope ResolutionScope { get; set; }

        /// <summary>
        /// Set from the user's options: when true the decisions window is never shown and the
        /// defaults apply.
        /// </summary>
        public bool DontShowModal { get; set; }

        /// <summary>
        /// Pasted resources that clash with a project resource, each with the clashes found
        /// beneath it.
        /// </summary>
        public Dictionary<ResourceClipboardModel, ResourceConflictDecisions> DependencyTree { get; }
        public Dictionary<string, ResourceClipboardModel> NonConflictingResources { get; }
        public Dictionary<ResourceTemplateConflictDto, TemplateResolutionDecision?> ConflictedTemplates { get; }
        public Dictionary<string, ResourceTemplateClipboardModel> NonConflictingTemplates { get; }
        public Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?> ConflictedGlobals { get; }
        public Dictionary<string, Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>> ConflictedTemplateGlobals { get; }
        public Dictionary<string, ReferencedDefineClipboardModel> NonConflictingGlobals { get; }
        public Dictionary<ProjectCurrencyResolutionDto, CurrencyResolutionDecision?> ConflictedCurrencies { get; }
        public Dictionary<string, ResourceCurrencyClipboardModel> NonConflictingCurrencies { get; }
        public Dictionary<TakeOffSetResolutionDto, TakeOffSetResolutionDecision?> ConflictedTakeOffSets { get; }
        public Dictionary<string, TakeOffSetClipboardModel> NonConflictingTakeOffSets { get; }
        public Dictionary<string, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>> ResourceQuestionDefines { get; }
        /// <summary>
        /// Each key pairs a pasted profile with the id it would take if both are kept.
        /// CarbonProfilePasteDataBase passes these keys' references and decisions on to its
        /// processor.
        /// </summary>
        public Dictionary<CarbonProfileResolutionDto, CarbonProfileResolutionDecision?> ConflictedCarbonProfiles { get; }
        public Dictionary<string, CarbonProfileClipboardModel> NonConflictingCarbonProfiles { get; }

        /// <summary>
        /// When set, HasConflicts is true even with no clashes, so without DontShowModal the window
        /// opens even when no item clashes.
        /// </summary>
        public bool ContainsCodeAllocations { get; set; }

        /// <summary>
        /// This decision applies to any clash of its kind whose own decision is null. It is copied
        /// in SetDefaults and can be set afterwards.
        /// </summary>
        public ResourceResolutionDecision DefaultResourceDecision { get; set; }
        public TemplateResolutionDecision DefaultTemplateDecision { get; set; }
        public GlobalResolutionDecision DefaultGlobalDecision { get; set; }
        public CurrencyResolutionDecision DefaultCurrencyDecision { get; set; }
        public TakeOffSetResolutionDecision DefaultTakeOffSetDecision { get; set; }
        public QuestionDefineResolutionDecision DefaultQuestionDefineDecision { get; set; }
        public CodeAllocationDecision DefaultCodeAllocationDecision { get; set; }
        public CarbonProfileResolutionDecision DefaultCarbonProfileDecision { get; set; }

        /// <summary>
        /// True when anything is left for the user to decide.
        /// </summary>
        public virtual bool HasConflicts =>
            DependencyTree.Any()
            || ConflictedTemplates.Any()
            || ConflictedGlobals.Any()
            || ConflictedTemplateGlobals.Any(i => i.Value.Any())
            || ConflictedCurrencies.Any()
            || ConflictedTakeOffSets.Any()
            || ResourceQuestionDefines.Any()
            || ConflictedCarbonProfiles.Any()
            || ContainsCodeAllocations;

        /// <summary>
        /// Whether the decisions window is shown for this paste.
        /// </summary>
        public bool ShowWindow => ShouldShowWindow();

        /// <summary>
        /// The window is shown when there is something to decide and the user has not asked to
        /// always use the defaults.
        /// </summary>
        protected virtual bool ShouldShowWindow()
        {
            // With DontShowModal set, the window stays closed however many clashes there are.
            // Otherwise it opens only when HasConflicts is true, for example with one conflicted
            // currency.
            return !DontShowModal && HasConflicts;
        }

        /// <summary>
        /// Copies each default from the Decision of the matching entry. The names differ:
        /// DefaultTemplateDecision comes from DefaultResourceCalculationTemplateDecision, and
        /// DefaultCarbonProfileDecision from DefaultCarbonProfilesPasteDecision.
        /// </summary>
        private void SetDefaults(DefaultConflictResolutionDecisions decisions)
        {
            DefaultResourceDecision = decisions.DefaultResourcePasteResolutionDecision.Decision;
            DefaultTemplateDecision = decisions.DefaultResourceCalculationTemplateDecision.Decision;
            DefaultGlobalDecision = decisions.DefaultGlobalDefinesDecision.Decision;
            DefaultCurrencyDecision = decisions.DefaultCurrencyResolutionDecision.Decision;
            DefaultTakeOffSetDecision = decisions.DefaultTakeoffSetResolutionDecision.Decision;
            DefaultQuestionDefineDecision = decisions.DefaultResourceQuestionDefineDecision.Decision;
            DefaultCodeAllocationDecision = decisions.DefaultCodeAllocationDecision.Decision;
            DefaultCarbonProfileDecision = decisions.DefaultCarbonProfilesPasteDecision.Decision;
        }

        /// <summary>
        /// Lets each kind of paste read the defaults of its own decisions.
        /// </summary>
        protected abstract void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions);
    }
}
