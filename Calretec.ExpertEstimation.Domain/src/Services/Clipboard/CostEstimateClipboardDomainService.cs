/*
 * Converts a cost estimate and, when given, its calculation results into clipboard model objects.
 * The public ToClipboardModel sets the parent details first. It then copies the estimate mode, the
 * question and managed defines, and the lines through private overloads chosen by argument type.
 * When results are supplied, each line is paired with its result by line number, and the
 * two-argument overload adds calculated values onto the plain line copy. Otherwise only the data
 * entered on each line is copied.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public class CostEstimateClipboardDomainService : DomainService, ICostEstimateClipboardDomainService
    {
        /// <summary>
        /// The parent fields are always set, so a null estimate still yields a model carrying those
        /// three values, with every other property left at its default.
        /// </summary>
        public CostEstimateDetailsClipboardModel ToClipboardModel(decimal parentQuantity, string parentTypeDescription, string quantityDescriptiveText, ICostEstimate costEstimate, ICostEstimateCalculationResult costEstimateResult)
        {
            var clipboardModel = new CostEstimateDetailsClipboardModel
            {
                ParentQuantity = parentQuantity,
                ParentTypeDescription = parentTypeDescription,
                QuantityDescriptiveText = quantityDescriptiveText
            };

            if (costEstimate == null)
            {
                return clipboardModel;
            }

            clipboardModel.Mode = costEstimate.Mode;
            clipboardModel.EstimateRepresents = costEstimate.EstimateRepresents;
            // The method group resolves to the IQuestionDefine overload, and the ManagedDefines
            // line below picks the IManagedDefine overload the same way.
            clipboardModel.QuestionDefines = costEstimate.QuestionDefines.Defines.Select(ToClipboardModel).ToArray();
            clipboardModel.ManagedDefines = costEstimate.ManagedDefines.Defines.Select(ToClipboardModel).ToArray();

            // Indexes the results by line number so each line finds its result with one lookup,
            // and ToDictionary throws if two results share a line number. The dictionary is null
            // when no results were given, which is why the branch below checks costEstimateResult
            // before using it.
            var lineResultsByLineNumber = costEstimateResult?.LineResults.ToDictionary(k => k.LineNumber);
            clipboardModel.Lines = costEstimateResult != null
                ? costEstimate.Lines.Select(l =>
                {
                    lineResultsByLineNumber.TryGetValue(l.LineNumber, out var lineResult);
                    return ToClipboardModel(l, lineResult);
                }).ToList()
                : costEstimate.Lines.Select(ToClipboardModel).ToList();

            return clipboardModel;
        }

        private static QuestionDefineClipboardModel ToClipboardModel(IQuestionDefine define)
        {
            return new QuestionDefineClipboardModel
            {
                OrderNumber = define.OrderNumber,
                Name = define.Name,
                Value = define.Value,
                Question = define.Question,
                DefaultValue = define.DefaultValue,
                DecimalPlaces = define.DecimalPlaces,
                MinValue = define.MinValue,
                MaxValue = define.MaxValue
            };
        }

        private static ManagedDefineClipboardModel ToClipboardModel(IManagedDefine md)
        {
            return new ManagedDefineClipboardModel
            {
                OrderNumber = md.OrderNumber,
                Name = md.Name,
                Description = md.Description,
                Value = md.Value,
                SpreadsheetNamedReference = md.SpreadsheetNamedReference,
                SpreadsheetId = md.SpreadsheetId,
                TokenisedSpreadsheetNamedReference = md.TokenisedSpreadsheetNamedReference,
                Reference = md.Reference
            };
        }

        /// <summary>
        /// Copies only what was entered on the line. Name comes from Description, Quantity,
        /// Production and Number come from the Entered values, and Id is kept as OriginalId.
        /// </summary>
        private CostEstimateLineClipboardModel ToClipboardModel(ICostEstimateLine costEstimateLine)
        {
            return new CostEstimateLineClipboardModel
            {
                LineNumber = costEstimateLine.LineNumber,
                Name = costEstimateLine.Description,
                Formula = costEstimateLine.Formula,
                Quantity = costEstimateLine.EnteredQuantity,
                Production = costEstimateLine.EnteredProduction,
                Number = costEstimateLine.EnteredNumber,
                ResourceId = costEstimateLine.ResourceId,
                MatrixItemIdentifier = costEstimateLine.MatrixItemIdentifier == null
                    ? null
                    : new MatrixItemIdentifierClipboardModel
                    {
                        MatrixName = costEstimateLine.MatrixItemIdentifier.MatrixName,
                        MatrixItemName = costEstimateLine.MatrixItemIdentifier.MatrixItemName
                    },
                IsExcluded = costEstimateLine.IsExcluded,
                Highlight = costEstimateLine.Highlight.GetString(),
                IsBold = costEstimateLine.IsBold,
                IsUnderlined = costEstimateLine.IsUnderlined,
                IsItalics = costEstimateLine.IsItalics,
                Tags = costEstimateLine.Tags,
                OriginalId = costEstimateLine.Id
            };
        }

        /// <summary>
        /// Builds the plain line copy first and adds calculated values only when a result exists.
        /// ReferencedDefines keeps the result's keys and copies each define's scope, name,
        /// description, reference and value.
        /// </summary>
        private CostEstimateLineClipboardModel ToClipboardModel(ICostEstimateLine costEstimateLine, ICostEstimateLineCalculationResult lineResult)
        {
            var clipboardModel = ToClipboardModel(costEstimateLine);

            if (lineResult != null)
            {
                clipboardModel.ResourceQuantity = lineResult.ResourceQuantity;
                clipboardModel.ReferencedDefines = lineResult.ReferencedDefines.ToDictionary(k => k.Key,
                    v => new ReferencedDefineClipboardModel
                    {
                        Scope = v.Value.Scope,
                        Name = v.Value.Name,
                        Description = v.Value.Description,
                        Reference = v.Value.Reference,
                        Value = v.Value.Value
                    });
            }

            return clipboardModel;
        }
    }
}
