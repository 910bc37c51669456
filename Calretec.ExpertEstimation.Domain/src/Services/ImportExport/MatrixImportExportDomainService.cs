/*
 * Copies a project's matrices between the domain aggregate and the flat export model, in both
 * directions. Export reads the matrices aggregate and maps each matrix's attributes, items,
 * defines and cost estimate templates. It hands each template's cost estimate to the cost estimate
 * import/export service. Import loads the aggregate for writing through the unit of work, adds
 * each matrix, and fills it in a fixed order: defines, attributes, templates, then items, because
 * items look up attributes and templates by name. New ids are recorded in the import context so
 * exported ids can be mapped to the ones created here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// <see cref="MatrixImportExportDomainService"/> is responsible for importing and exporting <see cref="Domain.Entities.MatricesAggregate"/>.
    /// We use the same services as the Web-API.
    /// </summary>
    public class MatrixImportExportDomainService : DomainServiceThatWritesAggregates, IMatrixImportExportDomainService, IImportAndExport
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixItemNameCreateDomainService _matrixItemNameCreateDomainService;
        private readonly ICostEstimateImportExportDomainService _costEstimateImportExportDomainService;

        public MatrixImportExportDomainService(IUnitOfWork unitOfWork, 
            IMatricesRepository matricesRepository, 
            IMatrixItemNameCreateDomainService matrixItemNameCreateDomainService,
            ICostEstimateImportExportDomainService costEstimateImportExportDomainService) 
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _matrixItemNameCreateDomainService = matrixItemNameCreateDomainService;
            _costEstimateImportExportDomainService = costEstimateImportExportDomainService;
        }

        public MatrixExportModel[] Export(Guid projectId, bool withSpreadsheetLinks)
        {
            // Builds one export model per matrix in the aggregate; the matrix Id is exported so
            // import can map it to the id of the newly added matrix.
            return _matricesRepository.GetForRead(projectId, true).ItemsById.Values.Select(m => new MatrixExportModel
            {
                Id = m.Id,
                Name = m.Name,
                Description = m.Description,
                DefaultQuantity = m.DefaultQuantity,
                Unit = m.Unit,
                Attributes = ExportAttributes(m),
                Items = ExportItems(m, withSpreadsheetLinks),
                Defines = ExportDefines(m),
                MatrixCostEstimateTemplates = ExportTemplates(m, withSpreadsheetLinks)
            }).ToArray();
        }

        private MatrixAttributeExportModel[] ExportAttributes(Entities.MatricesAggregate.MatrixEntity.IMatrix matrix)
        {
            return matrix
                .MatrixAttributeList
                .Items
                .Select(a => new MatrixAttributeExportModel
                {
                    Name = a.Name,
                    Description = a.Description,
                    SortOrder = a.SortOrder,
                    AttributeType = a.AttributeType
                }).ToArray();
        }

        private MatrixItemExportModel[] ExportItems(Entities.MatricesAggregate.MatrixEntity.IMatrix matrix, bool withSpreadsheetLinks)
        {
            return matrix
                .MatrixItemList
                .Items
                .Select(mi =>
                {
                    // Quantity and template name come from the item's template, found by id with
                    // mustExist set, so the exported item names its template instead of carrying
                    // its id.
                    var template = matrix.GetTemplate(mi.MatrixCostEstimateTemplateId, mustExist: true);
                    // Attribute values are exported by attribute name rather than id. The lookup
                    // is rebuilt for each item, and indexing it throws KeyNotFoundException if an
                    // item holds a value for an attribute id missing from the matrix's list.
                    var attributeNameLookup = matrix.MatrixAttributeList.Items.ToDictionary(a => a.Id, a => a.Name);
                    // CycleTime is always null here, so a cycle time can only leave this method as
                    // an ordinary attribute value; ImportItems still turns a non-null CycleTime
                    // into a 'Cycle' attribute.
                    return new MatrixItemExportModel
                    {
                        MatrixName = matrix.Name,
                        MatrixItemName = mi.MatrixItemName,
                        Vertical = mi.Location.Vertical,
                        Horizontal = mi.Location.Horizontal,
                        Quantity = template.Quantity,
                        CostEstimateTemplateName = template.Name,
                        Attributes = mi.GetAttributes().Select(a => new MatrixItemAttributeExportModel { MatrixAttributeName = attributeNameLookup[a.Key], Value = a.Value }).ToArray(),
                        CycleTime = null,
                    };
                })
                .ToArray();
        }

        private MatrixDefineExportModel[] ExportDefines(Entities.MatricesAggregate.MatrixEntity.IMatrix matrix)
        {
            return matrix.MatrixDefineList.Items.Select(d => new MatrixDefineExportModel
            {
                Name = d.Name,
                Description = d.Description,
                Value = d.Value,
                SortOrder = d.SortOrder,
            }).ToArray();
        }

        private MatrixCostEstimateTemplateExportModel[] ExportTemplates(Entities.MatricesAggregate.MatrixEntity.IMatrix matrix, bool withSpreadsheetLinks)
        {
            // Template ids are exported so ImportTemplates can map each one to a freshly generated
            // id; the cost estimate itself is exported by the delegated service, which receives
            // the spreadsheet-link choice.
            return matrix.MatrixCostEstimateTemplateList.Items.Select(t => new MatrixCostEstimateTemplateExportModel
            {
                Id = t.Id,
                Name = t.Name,
                Quantity = t.Quantity,
                CostEstimate = _costEstimateImportExportDomainService.Export(t.CostEstimate, withSpreadsheetLinks)
            }).ToArray();
        }

        #region Import

        public void Import(IProjectImportContext importContext)
        {
            // A missing matrices list means there is nothing to import, not an error.
            if (importContext.ExportModel.Matrices == null)
            {
                return;
            }
            
            // One writable aggregate, tied to this service's unit of work, receives every matrix
            // of the import.
            var matrices = _matricesRepository.GetForWrite(importContext.ProjectId, UnitOfWork);
            foreach (var matrixModel in importContext.ExportModel.Matrices)
            {
                var matrix = matrices.AddMatrix(importContext.ProjectId, matrixModel.Name, matrixModel.Description, matrixModel.Unit, matrixModel.DefaultQuantity);
                // Records exported id to new id so other importers can translate references to
                // this matrix.
                importContext.MatrixNewIdsByExportId.Add(matrixModel.Id, matrix.Id);

                // The order matters. ImportItems searches the attributes added here for a cycle
                // attribute and maps item values by attribute name. It also checks the templates
                // added by ImportTemplates, so their cost estimates are not imported a second
                // time.
                ImportDefines(importContext.ProjectId, matrixModel, matrix);
                ImportAttributes(importContext.ProjectId, matrixModel, matrix);
                ImportTemplates(importContext, matrixModel, matrix);
                ImportItems(importContext, matrixModel, matrix);
            }
        }

        private void ImportDefines(Guid projectId, MatrixExportModel matrixModel, Entities.MatricesAggregate.MatrixEntity.Matrix matrix)
        {
            if (matrixModel.Defines == null)
            {
                return;
            }
            
            var index = 1;
            foreach (var matrixDefineModel in matrixModel.Defines)
            {
                // A null SortOrder falls back to the define's 1-based position: with three defines
                // whose second has none, it gets 2. The counter advances for every define, so a
                // fallback value can equal an explicit one.
                var sortOrder = matrixDefineModel.SortOrder ?? index; // fix wrongly exported sort order
                matrix.AddDefine(projectId, matrixDefineModel.Name, matrixDefineModel.Value, matrixDefineModel.Description, sortOrder);
                index++;
            }
        }

        private void ImportAttributes(Guid projectId, MatrixExportModel matrixModel, Entities.MatricesAggregate.MatrixEntity.Matrix matrix)
        {
            if (matrixModel.Attributes == null)
            {
                return;
            }
            
            var index = 1;
            foreach (var matrixAttributeModel in matrixModel.Attributes)
            {
                // Same fallback as for defines: a missing SortOrder becomes the attribute's
                // 1-based position in the list.
                var sortOrder = matrixAttributeModel.SortOrder ?? index; // fix wrongly exported sort order
                matrix.AddAttribute(projectId, matrixAttributeModel.Name, matrixAttributeModel.Description, matrixAttributeModel.AttributeType, sortOrder);
                index++;
            }
        }
        
        private void ImportItems(IProjectImportContext context, MatrixExportModel matrixModel, Entities.MatricesAggregate.MatrixEntity.Matrix matrix)
        {
            if (matrixModel.Items == null)
            {
                return;
            }
            
            // Finds an existing attribute named 'cycle', ignoring case and surrounding spaces;
            // SingleOrDefault throws if more than one matches. The variable is replaced below if a
            // cycle time needs an attribute and none exists.
            var attribute = matrix.MatrixAttributeList.Items.SingleOrDefault(ma => ma.Name.ToUpper().Trim() == "CYCLE");

            // Collects every name used so far in this matrix, given or generated, and is passed to
            // the generator for later blank names.
            var usedNames = new List<string>();
            foreach (var matrixItemModel in matrixModel.Items)
            {
                var nameMatrixItem = matrixItemModel.MatrixItemName;

                if (string.IsNullOrWhiteSpace(nameMatrixItem))
                {
                    // A blank name is generated from the item's vertical and horizontal location.
                    nameMatrixItem = _matrixItemNameCreateDomainService.MatrixItemNameGenerator(matrixItemModel.Vertical, matrixItemModel.Horizontal, usedNames.ToArray());
                }

                usedNames.Add(nameMatrixItem);

                // Checked before AddItem, so the result reflects only templates present
                // beforehand, from ImportTemplates or from an earlier item with the same template
                // name.
                var templateExisted = TemplateAlreadyExists(matrix, matrixItemModel);
                // A missing cost estimate leaves the mode at its default value.
                var matrixItem = matrix.AddItem(context.ProjectId, nameMatrixItem, matrixItemModel.Vertical, matrixItemModel.Horizontal,
                    matrixItemModel.CostEstimateTemplateName, matrixItemModel.CostEstimate?.Mode ?? default, null);

                // Only the first item that introduces a template name supplies that template's
                // cost estimate. Later items sharing the name, and templates from ImportTemplates,
                // leave it unchanged.
                if (MatrixHasTemplate(matrixItemModel) && !templateExisted)
                {
                    matrix.GetTemplate(matrixItem.MatrixCostEstimateTemplateId, mustExist: true).SetCostEstimate(context.ProjectId, _costEstimateImportExportDomainService.Import(matrixItemModel.CostEstimate, context));
                }

                if (matrixItemModel.CycleTime != null)
                {
                    if (attribute == null)
                    {
                        // Created on the first item with a cycle time, with sort order 0; later
                        // items in this matrix reuse it through the same variable.
                        attribute = matrix.AddAttribute(context.ProjectId, "Cycle", "Cycle Time", default, 0);
                    }

                    matrixItem.SetAttributeValue(context.ProjectId, matrix.Id, attribute.Id, matrixItemModel.CycleTime.Value, false);
                }

                // Rebuilt for each item so it includes a cycle attribute added just above;
                // ToDictionary throws if two attributes share a name.
                var attributeNameLookup = matrix.MatrixAttributeList.Items.ToDictionary(a => a.Name, a => a.Id);
                foreach (var matrixItemAttributeModel in matrixItemModel.Attributes)
                {
                    // Values whose attribute name the matrix does not have are dropped without
                    // error.
                    if (attributeNameLookup.ContainsKey(matrixItemAttributeModel.MatrixAttributeName))
                    {
                        matrixItem.Attributes[attributeNameLookup[matrixItemAttributeModel.MatrixAttributeName]] = matrixItemAttributeModel.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match; a null anywhere along the chain gives false.
        /// </summary>
        private static bool TemplateAlreadyExists(Entities.MatricesAggregate.MatrixEntity.Matrix matrix, MatrixItemExportModel matrixItemModel) => 
            matrix?.MatrixCostEstimateTemplateList?.Items?.Any(template => template.Name == matrixItemModel.CostEstimateTemplateName) == true;

        /// <summary>
        /// False for a null item or a null or empty template name.
        /// </summary>
        private bool MatrixHasTemplate(MatrixItemExportModel item) => !string.IsNullOrEmpty(item?.CostEstimateTemplateName);

        private void ImportTemplates(IProjectImportContext context, MatrixExportModel matrixModel, Entities.MatricesAggregate.MatrixEntity.Matrix matrix)
        {
            if (matrixModel.MatrixCostEstimateTemplates != null)
            {
                // Each matrix gets its own map from exported template id to new id, keyed by the
                // exported matrix id.
                context.MatrixTemplateNewIdsByExportId.Add(matrixModel.Id, new System.Collections.Generic.Dictionary<Guid, Guid>());
                foreach (var matrixCostEstimateTemplateModel in matrixModel.MatrixCostEstimateTemplates)
                {
                    // The cost estimate is imported first and then passed to ReInsertTemplate
                    // together with the new id generated on the next line.
                    var costEstimate = _costEstimateImportExportDomainService.Import(matrixCostEstimateTemplateModel.CostEstimate, context);
                    var newTemplateId = Guid.NewGuid();
                    context.MatrixTemplateNewIdsByExportId[matrixModel.Id].Add(matrixCostEstimateTemplateModel.Id, newTemplateId);
                    matrix.ReInsertTemplate(context.ProjectId, newTemplateId, matrixCostEstimateTemplateModel.Name, matrixCostEstimateTemplateModel.Quantity, costEstimate);
                }
            }
        }

        #endregion
    }
}
