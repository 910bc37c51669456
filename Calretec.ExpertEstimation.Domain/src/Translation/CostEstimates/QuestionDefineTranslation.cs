/*
 * Translates question defines, one at a time or as a list, between the entity, the domain model
 * and the re-insert model by copying the same eight values by position. QuestionDefinesTranslation
 * reuses the single-define methods as method groups, so a new field has to be added to each
 * single-define method. The entity constructor is called with Value and DefaultValue before
 * Question, while the domain and re-insert models take Question third, so an argument list cannot
 * be copied from one call to another unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.QuestionDefines;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimates
{
    /// <summary>
    /// Converts a single question define between entity, domain model and re-insert forms,
    /// carrying the same eight fields each way.
    /// </summary>
    public static class QuestionDefineTranslation
    {
        public static IQuestionDefineDomainModel ToDomainModel(IQuestionDefine define) =>
            new QuestionDefineDomainModel(define.OrderNumber, define.Name, define.Question, define.Value, define.DefaultValue,
                define.DecimalPlaces, define.MinValue, define.MaxValue);

        public static IQuestionDefine ToEntity(IQuestionDefineDomainModel define) =>
            new QuestionDefine(define.OrderNumber, define.Name, define.Value, define.DefaultValue, define.Question,
                define.DecimalPlaces, define.MinValue, define.MaxValue);

        /// <summary>
        /// Reads from the entity rather than the domain model, so a domain model has to go through
        /// ToEntity first.
        /// </summary>
        public static QuestionDefineReInsertModel ToReinsertModel(IQuestionDefine define) =>
            new(define.OrderNumber, define.Name, define.Question, define.Value, define.DefaultValue,
                define.DecimalPlaces, define.MinValue, define.MaxValue);

        /// <summary>
        /// A null list gives no defines.
        /// </summary>
        public static IEnumerable<IQuestionDefine> FromReinsertModel(IEnumerable<QuestionDefineReInsertModel> defines) =>
            (defines ?? Enumerable.Empty<QuestionDefineReInsertModel>())
            .Select(d => new QuestionDefine(d.OrderNumber, d.Name, d.Value, d.DefaultValue, d.Question,
                d.DecimalPlaces, d.MinValue, d.MaxValue))
            .ToArray();
    }

    /// <summary>
    /// Converts a question define list between entity and domain model forms, define by define.
    /// </summary>
    public static class QuestionDefinesTranslation
    {
        /// <summary>
        /// Unlike FromReinsertModel there is no null fallback, so Defines must be non-null. The
        /// defines are passed as an unmaterialised Select, without ToArray.
        /// </summary>
        public static QuestionDefinesDomainModel ToDomainModel(IQuestionDefines questionDefines) =>
            new(questionDefines.Defines.Select(QuestionDefineTranslation.ToDomainModel));

        public static IQuestionDefines ToEntity(IQuestionDefinesDomainModel questionDefines) =>
            new QuestionDefines(questionDefines.Defines.Select(QuestionDefineTranslation.ToEntity));
    }
}
