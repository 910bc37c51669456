/*
 * Maps question defines between the domain collection and export models, carrying order, name,
 * question text, value, default, decimal places and range limits in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.QuestionDefines;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    
    public class QuestionDefineImportExportDomainService : DomainService, IQuestionDefineImportExportDomainService
    {
        public QuestionDefineExportModel[] Export(IQuestionDefines defines)
        {
            // Each define becomes one model in the same order; the result is an empty array when
            // the collection has no defines.
            return defines.Defines.Select(d =>
                new QuestionDefineExportModel()
                {
                    OrderNumber = d.OrderNumber,
                    Name = d.Name,
                    Question = d.Question,
                    Value = d.Value,
                    DefaultValue = d.DefaultValue,
                    DecimalPlaces = d.DecimalPlaces,
                    MinValue = d.MinValue,
                    MaxValue = d.MaxValue
                })
                .ToArray();
        }
        
        public IQuestionDefines Import(IEnumerable<QuestionDefineExportModel> questionDefines)
        {
            // Null or empty input gives an empty QuestionDefines instead of null.
            if (questionDefines != null && questionDefines.Any())
            {
                // The constructor takes value and default value before the question text, unlike
                // the model's property order, so the arguments here must stay in this sequence.
                return new QuestionDefines(questionDefines.Select(v => new QuestionDefine(
                        v.OrderNumber,
                        v.Name,
                        v.Value,
                        v.DefaultValue,
                        v.Question,
                        v.DecimalPlaces,
                        v.MinValue,
                        v.MaxValue))
                    .ToArray());
            }

            return new QuestionDefines();
        }

    }
}
