/*
 * Applies edits to the cost estimates held in a project's cost estimate aggregate. These edits
 * replace lines from an update DTO, save question and managed defines, add new estimates and paste
 * lines from a clipboard model. Each write loads the aggregate through the repository with
 * GetForWrite on the shared unit of work, changes the chosen estimate and raises domain facts such
 * as ShardChanged and CostEstimateLinesAdded. Pasting builds each new line in parallel,
 * translating resource ids, matrix references and formulas for the target, then inserts the lines
 * one at a time in order. Derived classes supply SetEstimateRepresentsAndAdjustQuantities.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Generic over the aggregate type, so each derived service works against one
    /// CostEstimateAggregate subtype through a repository for that subtype.
    /// </summary>
    public abstract class CostEstimatesUpdateDomainService<TAggregate> : DomainServiceThatWritesAggregates, ICostEstimatesUpdateDomainService
        where TAggregate : CostEstimateAggregate
    {
        /// <summary>
        /// Protected so derived services, including their implementation of
        /// SetEstimateRepresentsAndAdjustQuantities, can load the same aggregate through the same
        /// repository.
        /// </summary>
        protected readonly ICostEstimateAggregateRepository<TAggregate> _costEstimateAggregateRepository;
        /// <summary>
        /// Used by CreateUpdatedLineFormula to turn a rewritten formula string into a formula
        /// object, whose Text is what the pasted line stores.
        /// </summary>
        private readonly IFormulaFactory<CostEstimateLineCalculationContext> _formulaFactory;
        /// <summary>
        /// Passed to CostEstimateLineHelper.GetUpdatedFormula when a pasted formula is rewritten
        /// for its new line number and any changed define names.
        /// </summary>
        private readonly IFormulaTransformer<CostEstimateLineCalculationContext> _formulaTransformer;

        protected CostEstimatesUpdateDomainService(
            IUnitOfWork unitOfWork,
            ICostEstimateAggregateRepository<TAggregate> costEstimateAggregateRepository,
            IFormulaFactory<CostEstimateLineCalculationContext> formulaFactory,
            IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer
        ) : base(unitOfWork)
        {
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
            _formulaFactory = formulaFactory;
            _formulaTransformer = formulaTransformer;
        }

        /// <summary>
        /// Replaces every line of one estimate with the DTO's lines, keeping the DTO's line ids,
        /// and sets the estimate's mode and what it represents. Validation runs before the
        /// aggregate is loaded, so an invalid line list throws before anything is touched. An
        /// unknown estimate id throws ExpertEstimationException.
        /// </summary>
        public ICostEstimate UpdateCostEstimateFromDto(
            Guid projectId,
            Guid costEstimateId,
            UpdateCostEstimateDto updatedCostEstimate
        )
        {
            CostEstimateValidator.ValidateEstimateLines(updatedCostEstimate.Lines);

            var costEstimateAggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);
            if (!costEstimateAggregate.ItemsById.TryGetValue(costEstimateId, out var estimate))
            {
                throw new ExpertEstimationException("Cost Estimate not found.");
            }

            estimate.Mode = updatedCostEstimate.Mode;
            estimate.EstimateRepresents = updatedCostEstimate.EstimateRepresents;

            // All existing lines are removed first, so the DTO must carry the complete set of
            // lines. An empty list leaves the estimate with no lines.
            estimate.RemoveAllLines(projectId);

            var addedLines = new List<ICostEstimateLine>();
            // Lines are inserted in ascending LineNumber order whatever their order in the DTO, so
            // each insert finds the lower-numbered lines already in place.
            updatedCostEstimate.Lines.OrderBy(l => l.LineNumber).ForEach(
                line =>
                {
                    var newLine = new CostEstimateLine(
                        line.Id,
                        line.LineNumber,
                        line.Name,
                        line.Quantity,
                        line.Production,
                        line.Number,
                        line.ResourceId,
                        line.MatrixItemIdentifier,
                        line.Formula,
                        line.IsExcluded,
                        line.Highlight,
                        line.IsBold,
                        line.IsUnderlined,
                        line.IsItalics,
                        line.Tags
                    );
                    estimate.InsertLine(projectId, newLine);
                    addedLines.Add(newLine);
                }
            );

            // The shard is marked changed so that the new lines are persisted with the estimate.
            DomainFacts.Raise(new ShardChanged(estimate));
            // Raised once after all inserts, with every new line in a single fact, even when that
            // list is empty.
            DomainFacts.Raise(new CostEstimateLinesAdded(projectId, addedLines.ToArray()));

            return estimate;
        }

        /// <summary>
        /// Returns the aggregate's estimates whose ids are in the requested set, keyed by id.
        /// Requested ids with no matching estimate are left out without error, so the result can
        /// hold fewer entries than estimateIds. An empty set gives an empty dictionary.
        /// </summary>
        public IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesByIdForUpdating(
            Guid projectId,
            ISet<Guid> estimateIds
        )
        {
            return _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork).ItemsById
                .Where(kvp => estimateIds.Contains(kvp.Key))
                .ToDictionaryWithCapacity(
                    k => k.Key,
                    v => v.Value
                );
        }

        /// <summary>
        /// Replaces one estimate's question defines with the given DTOs and raises ShardChanged for
        /// that estimate, so the change travels with the estimate's shard. A missing estimate id
        /// throws NullReferenceException with the id in the message.
        /// </summary>
        [SuppressMessage(
            "Usage",
            "CA2208:Instantiate argument exceptions correctly",
            Justification = "We know what the null reference is for in this case"
        )]
        public IQuestionDefines SaveQuestionDefines(
            Guid projectId,
            Guid costEstimateId,
            QuestionDefineDto[] updatedQuestionDefines
        )
        {
            var costEstimateAggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);
            if (!costEstimateAggregate.ItemsById.TryGetValue(costEstimateId, out var toUpdate))
            {
                throw new NullReferenceException($"A Cost Estimate could not be found with id {costEstimateId}.");
            }

            toUpdate.QuestionDefines.UpdateQuestionDefines(updatedQuestionDefines);
            DomainFacts.Raise(new ShardChanged(toUpdate));
            return toUpdate.QuestionDefines;
        }

        /// <summary>
        /// Replaces one estimate's managed defines and raises two facts. ShardChanged covers the
        /// estimate itself, and ManagedDefinesUpdated is raised for the whole project with the
        /// DirectCostSchedule calculation type. A missing estimate id throws NullReferenceException
        /// with the id in the message.
        /// </summary>
        [SuppressMessage(
            "Usage",
            "CA2208:Instantiate argument exceptions correctly",
            Justification = "We know what the null reference is for in this case"
        )]
        public IManagedDefines SaveManagedDefines(
            Guid projectId,
            Guid costEstimateId,
            ManagedDefineDto[] defines
        )
        {
            var costEstimateAggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);
            if (!costEstimateAggregate.ItemsById.TryGetValue(costEstimateId, out var toUpdate))
            {
                throw new NullReferenceException($"A Cost Estimate could not be found with id {costEstimateId}.");
            }

            toUpdate.ManagedDefines.UpdateManagedDefines(defines);

            DomainFacts.Raise(new ShardChanged(toUpdate));
            DomainFacts.Raise(new ManagedDefinesUpdated(
                projectId,
                true,
                ScheduledCalculationType.DirectCostSchedule
            ));

            return toUpdate.ManagedDefines;
        }

        /// <summary>
        /// Adds a new estimate to the project's aggregate after three checks, in this order: the
        /// estimate is not null, its id is not empty, and no shard in the aggregate already uses
        /// that id.
        /// </summary>
        public void AddCostEstimate(
            Guid projectId,
            CostEstimate costEstimate
        )
        {
            if (costEstimate == null)
            {
                throw new NullReferenceException("Cannot add a null Cost Estimate.");
            }

            if (costEstimate.Id.IsEmpty())
            {
                throw new ExpertEstimationException(
                    "A Cost Estimate must have a valid Id property."
                );
            }

            var aggregate = _costEstimateAggregateRepository.GetForWrite(projectId, UnitOfWork);

            // The check runs against ShardTypesById rather than the estimates alone, so an id
            // already taken by any shard type in the aggregate is rejected.
            if (aggregate.ShardTypesById.ContainsKey(costEstimate.Id))
            {
                throw new ExpertEstimationException(
                    $"A cost Estimate with the Id {costEstimate.Id} already exists."
                );
            }

            aggregate.AddCostEstimate(costEstimate);
        }

        /// <summary>
        /// Left to derived services, which receive the target estimate, the new EstimateRepresents
        /// value and an optional parentQuantity.
        /// </summary>
        public abstract ICostEstimate SetEstimateRepresentsAndAdjustQuantities(
            Guid projectId,
            Guid costEstimateId,
            EstimateRepresents newRepresents,
            decimal? parentQuantity
        );

        /// <summary>
        /// Copies lines, and in some cases defines, from a clipboard model into an existing
        /// estimate. It returns the new lines together with a lookup of new line ids by pasted id.
        /// Any exception, including validation failures and errors raised while lines are built in
        /// parallel, is rethrown as ExpertEstimationException with the original as inner exception.
        /// </summary>
        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Let outer handler process.")]
        public CostEstimatePasteResponse PasteEstimate(
            Guid projectId,
            CostEstimateDetailsClipboardModel costEstimateClipboardModel,
            CostEstimateCalculationMode estimateMode,
            IUpdatableCostEstimate costEstimate,
            IEnumerable<IResource> currentProjectResources,
            Matrices matrices,
            IDictionary<Guid, Guid> newResourceIdByPastedResourceId,
            IReadOnlyDictionary<string, string> changedDefineMappings,
            ItemIdLookupsContext itemLookupsContext,
            bool costEstimateLineCountMustMatchExistingData = false,
            bool mapOverExistingCostEstimateLines = true,
            bool convertClipboardLinesToSourceEstimateMode = false,
            decimal quantityFactor = 1
        )
        {
            // Clipboard question and managed defines replace the estimate's own only when the line
            // count check is off and the clipboard holds at least one such define. Both
            // replacements cast the estimate to CostEstimate, and a failed cast is wrapped by the
            // catch. They happen before the empty-lines return, so a paste with defines but no
            // lines still replaces the defines.
            try
            {
                // add defines if target is empty
                if (!costEstimateLineCountMustMatchExistingData &&
                    costEstimateClipboardModel.QuestionDefines != null &&
                    costEstimateClipboardModel.QuestionDefines.Any())
                {
                    ((CostEstimate)costEstimate).QuestionDefines = new Entities.QuestionDefines.QuestionDefines(
                        costEstimateClipboardModel.QuestionDefines.Select(d =>
                                new Entities.QuestionDefines.QuestionDefine(
                                    d.OrderNumber,
                                    d.Name,
                                    d.Value,
                                    d.DefaultValue,
                                    d.Question,
                                    d.DecimalPlaces,
                                    d.MinValue,
                                    d.MaxValue
                                )
                        )
                    );
                }

                // add managed defines if target is empty
                if (!costEstimateLineCountMustMatchExistingData &&
                    costEstimateClipboardModel.ManagedDefines != null &&
                    costEstimateClipboardModel.ManagedDefines.Any())
                {
                    ((CostEstimate)costEstimate).ManagedDefines = new Entities.ManagedDefines.ManagedDefines(
                        costEstimateClipboardModel.ManagedDefines.Select(d =>
                                new Entities.ManagedDefines.ManagedDefine(
                                    d.OrderNumber,
                                    d.Name,
                                    d.Description,
                                    d.Value,
                                    d.SpreadsheetId,
                                    d.SpreadsheetNamedReference,
                                    d.TokenisedSpreadsheetNamedReference,
                                    d.Reference
                                )
                        )
                    );
                }

                // With no clipboard lines, the estimate's lines and mode are left as they are and
                // an empty response is returned. That response gets a fresh lookup context when
                // none was passed in.
                if (!costEstimateClipboardModel.Lines.Any())
                {
                    return new CostEstimatePasteResponse(
                        new List<ICostEstimateLine>(),
                        itemLookupsContext ?? new ItemIdLookupsContext()
                    );
                }

                // Validation runs after any define assignments above, so those assignments have
                // already been made on the estimate object when this throws.
                CostEstimateValidator.ValidateEstimateLines(costEstimateClipboardModel.Lines);

                var newLines = new List<ICostEstimateLine>();

                // should only be used in circumstances where replacing source lines from map, but still expect the same count of lines in the data
                // this is different to ensuring that an empty estimae is populated
                if (costEstimateLineCountMustMatchExistingData)
                {
                    // must contain all line numbers from the First line number of the existing to the last line number of the existing 
                    var distinctLinesCount = costEstimate.Lines.Select(l => l.LineNumber).Distinct().ToArray().Max();
                    // The value compared is the largest distinct line number of the existing
                    // lines, not a count of them. For example, existing lines numbered 1 to 5
                    // require exactly 5 clipboard lines. An estimate with no lines makes Max
                    // throw, and the catch wraps that error.
                    if (distinctLinesCount != costEstimateClipboardModel.Lines.Count())
                    {
                        throw new ExpertEstimationException("Incorrect line numbers in Cost Estimate");
                    }
                }

                // When this is false, pasted lines are appended after the existing ones instead of
                // replacing them.
                if (mapOverExistingCostEstimateLines)
                {
                    costEstimate.RemoveAllLines(projectId);
                }

                // The mode is set before any line is built because CreateEstimateLine receives
                // costEstimate.Mode to choose production and number values when converting lines.
                costEstimate.SetMode(estimateMode);

                // A hash set gives constant-time membership checks for the parallel workers, which
                // only read it.
                var projectResourceIds = currentProjectResources.Select(r => r.Id).ToHashSet();

                // Numbering continues from the current line count. After RemoveAllLines it starts
                // at 0, so three pasted lines become 1, 2 and 3; appended to an estimate with 4
                // lines, they become 5, 6 and 7.
                var currentLineNumber = costEstimate.Lines.Count();

                // New numbers are assigned in one sequential pass, ordered by the clipboard's
                // LineNumber, and fixed by ToArray before any parallel work starts, so the
                // numbering does not depend on thread scheduling.
                var linesAndContexts = costEstimateClipboardModel.Lines.OrderBy(line => line.LineNumber)
                    .Select(
                        line => new CreatedCostEstimateLineContext
                        {
                            ClipboardModel = line,
                            NewLineNumber = ++currentLineNumber,
                        }
                    )
                    .ToArray();

                // Only line construction runs in parallel, and each context is written by exactly
                // one worker. An exception on any worker surfaces as an AggregateException, which
                // the catch wraps.
                Parallel.ForEach(
                    linesAndContexts, context =>
                    {
                        context.NewLine = CreateEstimateLine(
                            context.NewLineNumber,
                            context.ClipboardModel,
                            newResourceIdByPastedResourceId,
                            projectResourceIds,
                            matrices,
                            quantityFactor,
                            convertClipboardLinesToSourceEstimateMode,
                            costEstimate.Mode,
                            changedDefineMappings
                        );
                    }
                );

                // Lines are inserted one at a time in array order, which matches their assigned
                // numbers, because InsertLine changes the estimate.
                foreach (var context in linesAndContexts)
                {
                    costEstimate.InsertLine(projectId, context.NewLine);
                    newLines.Add(context.NewLine);

                    if (itemLookupsContext != null)
                    {
                        // The lookup dictionary is created on first use. When the same original id
                        // appears more than once, only the first pasted line's new id is recorded.
                        itemLookupsContext.NewCostEstimateLineIdByPastedId ??= new Dictionary<Guid, Guid>();
                        if (!itemLookupsContext.NewCostEstimateLineIdByPastedId.ContainsKey(context.ClipboardModel.OriginalId))
                        {
                            itemLookupsContext.NewCostEstimateLineIdByPastedId.Add(context.ClipboardModel.OriginalId, context.NewLine.Id);
                        }
                    }
                }

                // Raised once with all pasted lines, after every insert has completed.
                DomainFacts.Raise(new CostEstimateLinesAdded(projectId, newLines.ToArray()));

                return new CostEstimatePasteResponse(newLines, itemLookupsContext ?? new ItemIdLookupsContext());
            }
            catch (Exception ex)
            {
                throw new ExpertEstimationException("An error occurred importing the Cost Estimate", ex);
            }
        }

        /// <summary>
        /// Builds one new line with a freshly generated id from a clipboard line. It is called from
        /// parallel workers and assigns nothing outside its own locals.
        /// </summary>
        private CostEstimateLine CreateEstimateLine(
            int newLineNumber,
            CostEstimateLineClipboardModel celcm,
            IDictionary<Guid, Guid> newResourceIdByPastedResourceId,
            ISet<Guid> projectResourceIds,
            Matrices matrices,
            decimal quantityFactor,
            bool convertClipboardLinesToSourceEstimateMode,
            CostEstimateCalculationMode costEstimateMode,
            IReadOnlyDictionary<string, string> changedDefineMappings
        )
        {
            var newResourceId = TranslatePastedResourceId(
                 celcm.ResourceId,
                 newResourceIdByPastedResourceId,
                 projectResourceIds
            );

            var invalidMatrixReference = TranslateMatrixIdentifier(celcm.MatrixItemIdentifier, matrices);

            // Quantity is scaled by quantityFactor: for example, 4 times 2.5 gives 10, and a null
            // quantity stays null. Production and number are copied unchanged unless the
            // conversion below applies.
            var quantity = celcm.Quantity * quantityFactor;
            var production = celcm.Production;
            var number = celcm.Number;
            // The formula is rewritten with both the clipboard's line number and the new one
            // because the line can move, for example from 12 to 3 when pasted into an emptied
            // estimate.
            var formula = CreateUpdatedLineFormula(celcm.Formula, newLineNumber, celcm.LineNumber, changedDefineMappings);

            // Conversion applies only to lines with no formula that refer to a resource or matrix
            // item, judged by the raw clipboard ids rather than the translated ones. Quantity
            // comes from ResourceQuantity times quantityFactor, or null when that is null or zero.
            // In Production mode, production and number become 1; in any other mode they become
            // null.
            if (convertClipboardLinesToSourceEstimateMode && celcm.Formula.IsNullOrWhiteSpace())
            {
                if (celcm.ResourceId.IsNotNullOrEmpty() || celcm.MatrixItemIdentifier != null)
                {
                    quantity = celcm.ResourceQuantity.IsNotNullOrZero() ? celcm.ResourceQuantity * quantityFactor : null;
                    production = costEstimateMode == CostEstimateCalculationMode.Production ? decimal.One : null;
                    number = costEstimateMode == CostEstimateCalculationMode.Production ? decimal.One : null;
                }
            }

            // A new MatrixItemIdentifier is built only when TranslateMatrixIdentifier found the
            // item in the target matrices. Otherwise the line has no matrix reference.
            var newLine = new CostEstimateLine(
                id: Guid.NewGuid(),
                lineNumber: newLineNumber,
                description: celcm.Name,
                enteredQuantity: quantity,
                enteredProduction: production,
                enteredNumber: number,
                resourceId: newResourceId,
                matrixItemIdentifier: invalidMatrixReference != null ? new MatrixItemIdentifier(invalidMatrixReference.MatrixName, invalidMatrixReference.MatrixItemName) : null,
                formula: formula,
                isExcluded: celcm.IsExcluded,
                highlight: celcm.Highlight.GetColor(),
                isBold: celcm.IsBold,
                isUnderline: celcm.IsUnderlined,
                isItalics: celcm.IsItalics,
                tags: celcm.Tags
            );

            return newLine;
        }

        /// <summary>
        /// Maps a pasted resource id to a target id. An entry in newResourceIdByPastedResourceId
        /// wins; otherwise the id is kept only if projectResourceIds contains it. A null pasted id
        /// returns null, and having both lookups null throws.
        /// </summary>
        private Guid? TranslatePastedResourceId(
            Guid? pastedResourceId,
            IDictionary<Guid, Guid> newResourceIdByPastedResourceId,
            ISet<Guid> projectResourceIds)
        {
            if (pastedResourceId == null) return null;

            if (projectResourceIds == null && newResourceIdByPastedResourceId == null)
            {
                throw new ExpertEstimationException("Invalid Resource lookup information has been provided.");
            }

            var resourceId = newResourceIdByPastedResourceId != null && newResourceIdByPastedResourceId.ContainsKey(pastedResourceId.Value)
                ? newResourceIdByPastedResourceId[pastedResourceId.Value]
                : projectResourceIds?.FirstOrDefault(id => id == pastedResourceId.Value);

            // FirstOrDefault yields Guid.Empty when the id is not in the project, and that is
            // turned into null here, so a resource found in neither lookup leaves the line without
            // a resource. A mapped value of Guid.Empty also becomes null.
            return resourceId == Guid.Empty ? null : resourceId;
        }

        /// <summary>
        /// Returns the pasted identifier unchanged when the target matrices contain a matrix with
        /// that name holding an item with that name, and null otherwise. A null identifier or null
        /// matrices also give null. SingleOrDefault throws when more than one matrix or item shares
        /// the name.
        /// </summary>
        private MatrixItemIdentifierClipboardModel TranslateMatrixIdentifier(
            MatrixItemIdentifierClipboardModel pastedMatrixItemIdentifier,
            Matrices matrices)
        {
            if (pastedMatrixItemIdentifier == null || matrices == null) return null;

            var matrix = matrices.ItemsById.Values.SingleOrDefault(m => m.Name == pastedMatrixItemIdentifier.MatrixName);
            var matrixItem = matrix?.MatrixItemList.Items.SingleOrDefault(mi => mi.MatrixItemName == pastedMatrixItemIdentifier.MatrixItemName);

            return matrixItem != null ? pastedMatrixItemIdentifier : null;
        }

        /// <summary>
        /// Returns null for a blank formula. Otherwise it rewrites the formula through
        /// CostEstimateLineHelper.GetUpdatedFormula and returns the Text of the formula the factory
        /// creates from the result, or null when the factory returns none.
        /// </summary>
        private string CreateUpdatedLineFormula(
            string currentFormula,
            int newLineNumber,
            int previousLineNumber,
            IReadOnlyDictionary<string, string> changedDefineMappings
        )
        {
            if (currentFormula.IsNullOrWhiteSpace())
            {
                return null;
            }

            var formulaToCreate = CostEstimateLineHelper.GetUpdatedFormula(
                currentFormula,
                newLineNumber,
                previousLineNumber,
                _formulaTransformer,
                changedDefineMappings
            );

            var formula = _formulaFactory.Create(formulaToCreate, false);

            return formula?.Text;
        }

        /// <summary>
        /// Carries one clipboard line, its assigned line number and the line built for it, so the
        /// parallel build and the ordered insert share results through the array rather than a
        /// shared collection.
        /// </summary>
        private class CreatedCostEstimateLineContext
        {
            public ICostEstimateLine NewLine { get; set; }

            public CostEstimateLineClipboardModel ClipboardModel { get; set; }

            public int NewLineNumber { get; set; }
        }
    }
}
