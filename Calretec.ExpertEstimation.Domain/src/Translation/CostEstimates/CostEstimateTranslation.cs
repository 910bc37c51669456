/*
 * Converts a cost estimate between its entity form, its domain model, its DTOs and its reinsert
 * model, and also builds a summary that pairs each line with its calculation result. Each method
 * builds the target object in one pass. Lines, question defines and managed defines are handed to
 * their own translation classes, so changes to the shape of a line or define belong there.
 * Parallel overloads take either the entity interface or the domain model interface and map the
 * same fields.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Entities.QuestionDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimates
{
    public static class CostEstimateTranslation
    {
        #region  Public Methods

        /// <summary>
        /// Results are indexed by line Id so each estimate line can find its own result. A null
        /// result or null LineResults yields an empty dictionary, and any line without a match is
        /// summarised with the default (null) result instead of failing. Summary lines follow the
        /// order of costEstimate.Lines, not the order of the results.
        /// </summary>
        public static CostEstimateSummaryDto ToSummaryDto(ICostEstimate costEstimate, ICostEstimateCalculationResult costEstimateResult) {
            var lineResultsById = costEstimateResult?.LineResults?.ToDictionaryWithCapacity(k => k.Id) ?? new();
            var costEstimateSummaryDto = new CostEstimateSummaryDto {
                CostEstimateCalculationMode = costEstimate.Mode,
                CostEstimateRepresents = costEstimate.EstimateRepresents,
                CostEstimateLineSummaries = costEstimate.Lines.Select(costEstimateLine => CostEstimateLineTranslation.ToSummaryDto(costEstimateLine, lineResultsById.GetValueOrDefault(costEstimateLine.Id))).ToList()
            };

            return costEstimateSummaryDto;
        }


        /// <summary>
        /// Same mapping as the entity overload, for domain models; keep both in step when a summary
        /// field is added.
        /// </summary>
        public static CostEstimateSummaryDto ToSummaryDto(ICostEstimateDomainModel costEstimate, ICostEstimateCalculationResultDomainModel costEstimateResult) {
            var lineResultsById = costEstimateResult?.LineResults?.ToDictionaryWithCapacity(k => k.Id) ?? new();

            var costEstimateSummaryDto = new CostEstimateSummaryDto
            {
                CostEstimateCalculationMode = costEstimate.Mode,
                CostEstimateRepresents = costEstimate.EstimateRepresents,
                CostEstimateLineSummaries = costEstimate.Lines
                    .Select(
                        costEstimateLine => CostEstimateLineTranslation.ToSummaryDto(costEstimateLine,
                            lineResultsById.GetValueOrDefault(costEstimateLine.Id))).ToList()
            };

            return costEstimateSummaryDto;
        }

        /// <summary>
        /// The parent fields come only from the arguments, not from the estimate. When
        /// managedDefineListDto is given it is used as is and the estimate's own ManagedDefines are
        /// not translated; otherwise they are converted here. TDto lets callers get a subclass of
        /// CostEstimateDto with these base fields already filled.
        /// </summary>
        public static TDto ToDto<TDto>(this ICostEstimate costEstimate, Guid parentId, string parentCode, decimal? parentQuantity, decimal? parentDuration = null, ManagedDefineListDto? managedDefineListDto = null)
            where TDto : CostEstimateDto, new() {
            var costEstimateDto = new TDto {
                ParentId = parentId,
                ParentCode = parentCode,
                ParentQuantity = parentQuantity,
                ParentDuration = parentDuration,
                Lines = costEstimate.Lines.Select(CostEstimateLineTranslation.ToDto).ToList(),
                Mode = costEstimate.Mode,
                Id = costEstimate.Id,
                ManagedDefines = managedDefineListDto ?? ManagedDefineListTranslation.ToDto(costEstimate.ManagedDefines)
            };
            return costEstimateDto;
        }
        
        /// <summary>
        /// Domain model twin of the generic entity overload, with the same parent and managed
        /// define rules.
        /// </summary>
        public static TDto ToDto<TDto>(this ICostEstimateDomainModel costEstimate, Guid parentId, string parentCode, decimal? parentQuantity, decimal? parentDuration = null, ManagedDefineListDto? managedDefineListDto = null)
            where TDto : CostEstimateDto, new() {
            var costEstimateDto = new TDto
            {
                ParentId = parentId,
                ParentCode = parentCode,
                ParentQuantity = parentQuantity,
                ParentDuration = parentDuration,
                Lines = costEstimate.Lines.Select(CostEstimateLineTranslation.ToDto).ToList(),
                Mode = costEstimate.Mode,
                Id = costEstimate.Id,
                ManagedDefines = managedDefineListDto ?? ManagedDefineListTranslation.ToDto(costEstimate.ManagedDefines)
            };
            return costEstimateDto;
        }
        
        /// <summary>
        /// Non-generic form that always builds a plain CostEstimateDto; a call without a type
        /// argument binds here, since TDto cannot be inferred from the arguments.
        /// </summary>
        public static CostEstimateDto ToDto(this ICostEstimateDomainModel costEstimate, Guid parentId, string parentCode, decimal? parentQuantity, decimal? parentDuration = null, ManagedDefineListDto? managedDefineListDto = null) {
            var costEstimateDto = new CostEstimateDto
            {
                ParentId = parentId,
                ParentCode = parentCode,
                ParentQuantity = parentQuantity,
                ParentDuration = parentDuration,
                Lines = costEstimate.Lines.Select(CostEstimateLineTranslation.ToDto).ToList(),
                Mode = costEstimate.Mode,
                Id = costEstimate.Id,
                ManagedDefines = managedDefineListDto ?? ManagedDefineListTranslation.ToDto(costEstimate.ManagedDefines)
            };
            return costEstimateDto;
        }

        #endregion
        #region ReInsert Translations

        /// <summary>
        /// Flattens the estimate into arrays for reinsert: the lines, the Defines of
        /// QuestionDefines and the Defines of ManagedDefines each go through their own reinsert
        /// translation. No Id is passed to the reinsert model.
        /// </summary>
        public static CostEstimateReInsertModel ToReinsertModel(ICostEstimate costEstimate) =>
            new(costEstimate.Mode, costEstimate.EstimateRepresents, costEstimate.Lines.Select(CostEstimateLineTranslation.ToReinsertModel).ToArray(), costEstimate.QuestionDefines.Defines.Select(QuestionDefineTranslation.ToReinsertModel).ToArray(), costEstimate.ManagedDefines.Defines.Select(ManagedDefineTranslation.ToReinsertModel).ToArray());

        /// <summary>
        /// Null collections in the model become an empty QuestionDefines, an empty ManagedDefines
        /// or an empty line array, so the rebuilt CostEstimate always receives non-null parts. The
        /// constructor used here takes no Id.
        /// </summary>
        public static IUpdatableCostEstimate FromReinsertModel(CostEstimateReInsertModel costEstimate) {
            var qDefines = costEstimate.QuestionDefines != null ?
                new QuestionDefines(QuestionDefineTranslation.FromReinsertModel(costEstimate.QuestionDefines))
                : new QuestionDefines();

            var mDefines = costEstimate.ManagedDefines != null ?
                new ManagedDefines(ManagedDefineTranslation.FromReinsertModel(costEstimate.ManagedDefines))
                : new ManagedDefines();

            var lines = costEstimate.Lines == null
                ? Array.Empty<CostEstimateLine>()
                : costEstimate.Lines.Select(CostEstimateLineTranslation.FromReinsertModel).ToArray();

            return new CostEstimate(lines, costEstimate.Mode, qDefines, mDefines, costEstimate.EstimateRepresents);
        }

        #endregion
        #region Domain Model Translations

        /// <summary>
        /// Keeps the Id and passes the lines as a lazy Select; the question and managed defines are
        /// converted by their list translations.
        /// </summary>
        public static CostEstimateDomainModel ToDomainModel(this ICostEstimate costEstimate) 
            => new(costEstimate.Id, costEstimate.Lines.Select(CostEstimateLineTranslation.ToDomainModel), costEstimate.Mode, costEstimate.EstimateRepresents, QuestionDefinesTranslation.ToDomainModel(costEstimate.QuestionDefines), ManagedDefineListTranslation.ToDomainModel(costEstimate.ManagedDefines));

        public static ICostEstimate ToEntity(this ICostEstimateDomainModel costEstimate)
            => new CostEstimate(costEstimate.Id, costEstimate.Lines.Select(CostEstimateLineTranslation.ToEntity), costEstimate.Mode, QuestionDefinesTranslation.ToEntity(costEstimate.QuestionDefines), ManagedDefineListTranslation.ToEntity(costEstimate.ManagedDefines), costEstimate.EstimateRepresents);
        #endregion
    }
}
