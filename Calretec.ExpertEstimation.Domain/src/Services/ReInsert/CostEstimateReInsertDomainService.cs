/*
 * Converts a cost estimate to and from a flat re-insert model, carrying its lines, mode,
 * represents value and question defines across. ToReInsertModel reads through the ICostEstimate
 * interfaces and materializes each collection into arrays. FromReInsertModel reverses this: it
 * rebuilds the defines and lines, raises a CostEstimateLinesAdded fact for the project with the
 * rebuilt lines, and then returns a new CostEstimate. Neither direction reads or writes fields of
 * this class; each works only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuestionDefines;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class CostEstimateReInsertDomainService : DomainService, ICostEstimateReInsertDomainService
    {
        /// <summary>
        /// Expects Lines and QuestionDefines to be non-null, since both are enumerated directly;
        /// each line goes through the private per-line overload via the method group.
        /// </summary>
        public CostEstimateReInsertModel ToReInsertModel(ICostEstimate costEstimate)
        {
            return new CostEstimateReInsertModel
                   {
                       Lines = costEstimate.Lines.Select(ToReInsertModel).ToArray(),
                       Mode = costEstimate.Mode,
                       EstimateRepresents = costEstimate.EstimateRepresents,
                       QuestionDefines = ToReInsertDefines(costEstimate.QuestionDefines)
                   };
        }

        /// <summary>
        /// Copies every define field one-to-one, and ToArray makes the model hold a finished array
        /// rather than a query still tied to the source defines.
        /// </summary>
        private IEnumerable<QuestionDefineReInsertModel> ToReInsertDefines(IQuestionDefines questionDefines)
        {
            return questionDefines.Defines.Select(d => new QuestionDefineReInsertModel
                                                       {
                                                           OrderNumber = d.OrderNumber,
                                                           Name = d.Name,
                                                           Question = d.Question,
                                                           Value = d.Value,
                                                           DefaultValue = d.DefaultValue,
                                                           DecimalPlaces = d.DecimalPlaces,
                                                           MinValue = d.MinValue,
                                                           MaxValue = d.MaxValue
                                                       }).ToArray();
        }

        /// <summary>
        /// Description is stored as Name, and the Entered quantity, production and number go into
        /// Quantity, Production and Number, so the model carries the entered values rather than any
        /// others the line may expose.
        /// </summary>
        private CostEstimateLineReInsertModel ToReInsertModel(ICostEstimateLine costEstimateLine)
        {
            return new CostEstimateLineReInsertModel
                   {
                       Id = costEstimateLine.Id,
                       LineNumber = costEstimateLine.LineNumber,
                       Name = costEstimateLine.Description,
                       Formula = costEstimateLine.Formula,
                       Quantity = costEstimateLine.EnteredQuantity,
                       Production = costEstimateLine.EnteredProduction,
                       Number = costEstimateLine.EnteredNumber,
                       ResourceName = costEstimateLine.ResourceName,
                       IsExcluded = costEstimateLine.IsExcluded,
                       MatrixItemIdentifier = costEstimateLine.MatrixItemIdentifier,
                       Highlight = costEstimateLine.Highlight,
                       IsBold = costEstimateLine.IsBold,
                       IsUnderline = costEstimateLine.IsUnderline,
                       IsItalics = costEstimateLine.IsItalics,
                       Tags = costEstimateLine.Tags,
                   };
        }
        
        public IUpdatableCostEstimate FromReInsertModel(Guid projectId, CostEstimateReInsertModel costEstimate)
        {
            // A model without defines still yields a usable estimate with an empty QuestionDefines
            // instead of failing.
            var questionDefines = costEstimate.QuestionDefines != null
                                      ? new QuestionDefines(FromReInsertDefine(costEstimate.QuestionDefines))
                                      : new QuestionDefines();

            // A null Lines becomes an empty array, so the fact below is still raised, with zero
            // lines.
            IEnumerable<ICostEstimateLine> newCostEstimateLines = costEstimate.Lines == null ? new CostEstimateLine[0] : FromReInsertLines(costEstimate.Lines);

            // FromReInsertLines returns a deferred Select, so ToArray here builds one set of line
            // objects for the fact, while any enumeration inside the CostEstimate constructor
            // below builds a separate set from the same models.
            DomainFacts.Raise(new CostEstimateLinesAdded(projectId, newCostEstimateLines.ToArray()));

            return new CostEstimate(newCostEstimateLines, costEstimate.Mode, questionDefines, costEstimate.EstimateRepresents);
        }

        /// <summary>
        /// The constructor takes Value and DefaultValue before Question, unlike the model's
        /// property order, so changes to QuestionDefine's parameters must keep these positions
        /// aligned.
        /// </summary>
        private IEnumerable<IQuestionDefine> FromReInsertDefine(IEnumerable<QuestionDefineReInsertModel> questionDefines)
        {
            return questionDefines.Select(v => new QuestionDefine(v.OrderNumber, v.Name, v.Value, v.DefaultValue, v.Question,
                                                                  v.DecimalPlaces, v.MinValue, v.MaxValue)).ToArray();
        }

        private IEnumerable<ICostEstimateLine> FromReInsertLines(IEnumerable<CostEstimateLineReInsertModel> lineModels)
        {
            // Not materialized here; each enumeration of the result constructs new
            // CostEstimateLine objects.
            return lineModels.Select(FromReInsertLine);
        }

        /// <summary>
        /// Arguments are positional, so this order must match the CostEstimateLine constructor;
        /// Name feeds the description slot, mirroring the mapping in the line overload above.
        /// </summary>
        private ICostEstimateLine FromReInsertLine(CostEstimateLineReInsertModel lineModel)
        {
            return new CostEstimateLine(lineModel.Id,
                                        lineModel.LineNumber,
                                        lineModel.Name,
                                        lineModel.Quantity, lineModel.Production, lineModel.Number, lineModel.ResourceName,
                                        lineModel.MatrixItemIdentifier,
                                        lineModel.Formula,
                                        lineModel.IsExcluded, 
                                        lineModel.Highlight, 
                                        lineModel.IsBold, 
                                        lineModel.IsUnderline,
                                        lineModel.IsItalics,
                                        lineModel.Tags
                                        );
        }
    }
}
