/*
 * Maps cost estimate lines to and from their export model, one line at a time. On import, each
 * line's formula goes through the formula translator, which can parenthesise references to invalid
 * defines. The list of invalid define names is shared across all lines in one import call. A
 * formula that declares a new unusable define extends that list and the define cache, so later
 * lines in the same call see it. Resource ids are translated through the context's export-to-new
 * id map rather than kept as exported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class CostEstimateLineImportExportDomainService : DomainService, ICostEstimateLineImportExportDomainService
    {
        private readonly IFormulaTranslatorDomainService _formulaTranslatorDomainService;

        public CostEstimateLineImportExportDomainService(IFormulaTranslatorDomainService formulaTranslatorDomainService)
        {
            _formulaTranslatorDomainService = formulaTranslatorDomainService;
        }

        public CostEstimateLineExportModel[] Export(
             IEnumerable<ICostEstimateLine> lines)
        {
            return  lines.Select(Export).ToArray();
        }

        /// <summary>
        /// Exports the entered quantity, production and number, not any calculated values. The
        /// Highlight colour is converted to SerializableColor; Import converts it back to Color?.
        /// </summary>
        public CostEstimateLineExportModel Export(
            ICostEstimateLine line)
        {
            return new CostEstimateLineExportModel
            {
                Name = line.Description,
                LineNumber = line.LineNumber,
                Quantity = line.EnteredQuantity,
                Production = line.EnteredProduction,
                Number = line.EnteredNumber,
                Formula = line.Formula,
                IsExcluded = line.IsExcluded,
                ResourceId = line.ResourceId,
                MatrixItemIdentifier = line.MatrixItemIdentifier,
                Highlight = (SerializableColor)line.Highlight,
                IsBold = line.IsBold,
                IsUnderlined = line.IsUnderlined,
                IsItalics = line.IsItalics,
                Tags = line.Tags
            };
        }

        public  CostEstimateLineImportResult Import(IEnumerable<CostEstimateLineExportModel> lineExportModels, DefineCache defineCache, IProjectImportContext context)
        {
            var sortedInvalidDefines = defineCache.SortedInvalidDefines.ToArray();
            var newDefines = new HashSet<string>();
            return new CostEstimateLineImportResult(
                lineExportModels.Select(m => Import(m,ref sortedInvalidDefines,newDefines,defineCache,context)).ToArray(),
                newDefines
            );
        }

        public ICostEstimateLine Import(
            CostEstimateLineExportModel lineExportModel,
            ref string[] sortedInvalidDefines,
            ISet<string> newDefines,
            DefineCache defineCache,
            IProjectImportContext context)
        {
            // The translator receives the current sorted array, which already includes any invalid
            // defines declared by earlier lines in this import.
            var updatedFormulaResult = _formulaTranslatorDomainService.ParenthesiseDefineReferences(lineExportModel.Formula,sortedInvalidDefines,defineCache);
            if (updatedFormulaResult.NewDefineDeclaration)
            {
                newDefines.Add(updatedFormulaResult.NewDefineName);
                // Only unusable names join the invalid list. The set removes a duplicate, but it
                // also loses the ordering, so the array is re-sorted longest first to match
                // DefineCache.SortedInvalidDefines. For example, [abc d, x y] plus new name p q r
                // s becomes [p q r s, abc d, x y]; equal lengths keep no fixed order.
                if (!updatedFormulaResult.NewDefineName.IsUsableAsDefine())
                {
                    var sortedInvalidDefinesSet = sortedInvalidDefines.ToHashSet();
                    sortedInvalidDefinesSet.Add(updatedFormulaResult.NewDefineName);
                    sortedInvalidDefines = sortedInvalidDefinesSet.ToArray();
                    Array.Sort(sortedInvalidDefines, (x, y) => y.Length.CompareTo(x.Length));
                    defineCache.AddNewInvalidDefine(updatedFormulaResult.NewDefineName);
                }
            }

            // The line keeps a resource only if the exported id is a non-null Guid, is not empty
            // according to IsEmpty, and appears in ResourceNewIdsByExportId. For example, an id
            // missing from the map yields null, so the imported line has no resource.
            var id = lineExportModel.ResourceId;
            var newResourceId = id is Guid guid && !guid.IsEmpty() && context.ResourceNewIdsByExportId.ContainsKey(guid)
                ? context.ResourceNewIdsByExportId[guid]
                : (Guid?)null;

            var costEstimateLine = new CostEstimateLine(
                lineExportModel.LineNumber,
                lineExportModel.Name,
                lineExportModel.Quantity,
                lineExportModel.Production,
                lineExportModel.Number,
                newResourceId,
                lineExportModel.MatrixItemIdentifier,
                updatedFormulaResult.UpdatedFormula,
                lineExportModel.IsExcluded,
                (Color?)lineExportModel.Highlight,
                lineExportModel.IsBold,
                lineExportModel.IsUnderlined,
                lineExportModel.IsItalics,
                lineExportModel.Tags
            );

            return costEstimateLine;
        }
    }

    /// <summary>
    /// Holds the imported lines in input order, plus the names of all defines their formulas
    /// declared.
    /// </summary>
    public class CostEstimateLineImportResult
    {
        public CostEstimateLineImportResult(ICostEstimateLine[] costEstimateLines, HashSet<string> newDefines)
        {
            CostEstimateLines = costEstimateLines;
            NewDefines = newDefines;
        }
        public ICostEstimateLine[] CostEstimateLines { get; }
        public HashSet<string> NewDefines { get; }
    }
}
