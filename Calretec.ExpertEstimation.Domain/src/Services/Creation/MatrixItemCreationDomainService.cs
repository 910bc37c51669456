/*
 * Adds matrix items to one matrix inside a project's matrices aggregate, which is loaded for
 * writing through the repository and the shared unit of work. Every public entry point first
 * resolves the matrix with GetMatrix, which throws if the aggregate or the matrix is missing.
 * Items can be created one at a time, over a stepped grid range, from clipboard models, or from
 * re-insert models. The paste-and-update path splits requests by conflict type, adds the new items
 * first and then updates items already at the requested locations. That path reports inserted
 * items, the prior state of updated items, and per-item errors in one response.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Bases;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Matrices;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Matrices;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// Template lookups, name updates and cost-estimate template updates used here come from
    /// MatrixItemDomainServiceBase; this class supplies matrix lookup and the creation and paste
    /// flows.
    /// </summary>
    public class MatrixItemCreationDomainService : MatrixItemDomainServiceBase, IMatrixItemCreationDomainService
    {
        /// <summary>
        /// GetMatrix fills the {0} placeholder with the project id when the repository returns no
        /// aggregate.
        /// </summary>
        private const string AggregateExceptionFormattedMessage = "Matrices aggregate doesn't exist in project with Id : {0}.";

        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixItemNameCreateDomainService _matrixItemNameCreateDomainService;
        private readonly IMatrixItemReInsertDomainService _matrixItemReInsertDomainService;

        public MatrixItemCreationDomainService(IUnitOfWork unitOfWork,
            IMatricesRepository matricesRepository,
            IMatrixItemNameCreateDomainService matrixItemNameCreateDomainService,
            IMatrixItemReInsertDomainService matrixItemReInsertDomainService) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _matrixItemNameCreateDomainService = matrixItemNameCreateDomainService;
            _matrixItemReInsertDomainService = matrixItemReInsertDomainService;
        }

        /// <summary>
        /// Creates one item at the given location under the named template and returns only its new
        /// id; the item name is generated from the location while avoiding names already in the
        /// matrix.
        /// </summary>
        public AddMatrixItemResponse Create(Guid projectId, Guid matrixId, string templateName, int vertical, int horizontal, CostEstimateCalculationMode defaultEstimateMode)
        {
            IMatrix matrix = GetMatrix(projectId, matrixId, UnitOfWork);
            var createdMatrixItem = Create(projectId, matrix, templateName, vertical, horizontal, defaultEstimateMode);
            return new AddMatrixItemResponse() { NewMatrixItemId = createdMatrixItem.Id };
        }

        public AddMatrixItemsResponse Create(Guid projectId, AddBulkMatrixItemsDto itemCreationRange)
        {
            Guid matrixId = itemCreationRange.MatrixId;
            IMatrix matrix = GetMatrix(projectId, matrixId, UnitOfWork);

            var newMatrixItemIds = CreateMatrixItemsForMatrix(projectId, matrix, itemCreationRange);
            return new AddMatrixItemsResponse { NewMatrixItemIds = newMatrixItemIds };
        }

        /// <summary>
        /// Walks a stepped grid and creates one item per free cell. For example, vertical 1..5 step
        /// 2 and horizontal 1..2 step 1 visits rows 1, 3 and 5 in columns 1 and 2, giving six
        /// cells. Cells that already hold an item are skipped. Increments must be positive; with
        /// zero or a negative step the loop variables would never pass their end values.
        /// </summary>
        private List<Guid> CreateMatrixItemsForMatrix(Guid projectId, IMatrix matrix, AddBulkMatrixItemsDto itemCreationRange)
        {
            if (itemCreationRange.VerticalIncrement <= 0 || itemCreationRange.HorizontalIncrement <= 0)
            {
                throw new ExpertEstimationException("Vertical and horizontal increments must be greater than zero.");
            }
            // Only existing items inside the requested bounding ranges are collected, since only
            // they can collide with visited cells; anonymous-type instances compare by their
            // coordinate values.
            Func<int, bool> vertRangeFunc = i => itemCreationRange.VerticalStart <= i && i <= itemCreationRange.VerticalEnd;
            Func<int, bool> horRangeFunc = i => itemCreationRange.HorizontalStart <= i && i <= itemCreationRange.HorizontalEnd;
            var existingCells = matrix.MatrixItemList.Items
                .Where(i => vertRangeFunc(i.Location.Vertical) && horRangeFunc(i.Location.Horizontal))
                .Select(i => new { i.Location.Vertical, i.Location.Horizontal })
                .ToHashSet();
            // ToDictionary throws if two existing templates share a name.
            Dictionary<string, Guid> templatesByName = matrix.MatrixCostEstimateTemplateList.Items.ToDictionary(k => k.Name, v => v.Id);
            List<MatrixCostEstimateTemplate> newTemplates = new List<MatrixCostEstimateTemplate>();
            List<MatrixItem> newItems = new List<MatrixItem>();
            // Picks the template for the whole run. In per-item mode this is null. Otherwise it is
            // the id of the existing template with that name, or a new template created on the
            // matrix immediately. The batched per-cell templates, by contrast, are added only at
            // the end.
            Guid? templateIdOpt = (itemCreationRange.CreateTemplateOption == NewMatrixItemTemplateSelection.NewTemplatePerMatrixItem || !templatesByName.ContainsKey(itemCreationRange.MatrixTemplateName))
                                      ? (itemCreationRange.CreateTemplateOption == NewMatrixItemTemplateSelection.NewTemplatePerMatrixItem)
                                          ? new Guid?()
                                          : CreateMatrixCostEstimateTemplate(projectId, matrix, itemCreationRange.MatrixTemplateName, itemCreationRange.CostEstimateMode)
                                      : templatesByName[itemCreationRange.MatrixTemplateName];

            // The checked additions throw OverflowException instead of wrapping. With an end of
            // int.MaxValue, the step after reaching it would otherwise wrap to a negative value
            // and the loop would never end.
            for (int vertical = itemCreationRange.VerticalStart;
                 vertical <= itemCreationRange.VerticalEnd;
                 vertical = checked(vertical + itemCreationRange.VerticalIncrement))
            {
                for (int horizontal = itemCreationRange.HorizontalStart;
                     horizontal <= itemCreationRange.HorizontalEnd;
                     horizontal = checked(horizontal + itemCreationRange.HorizontalIncrement))
                {
                    if (existingCells.Any(i => i.Vertical == vertical && i.Horizontal == horizontal))
                    {
                        continue;
                    }

                    Guid templateId;
                    // templateIdOpt is null only in per-item mode, so this branch runs exactly
                    // when each cell needs its own template.
                    if (!templateIdOpt.HasValue || itemCreationRange.CreateTemplateOption == NewMatrixItemTemplateSelection.NewTemplatePerMatrixItem)
                    {
                        // Produces a name such as "Template V: 3 H: 2", made unique against the
                        // existing template names. Templates created in this run differ by their
                        // coordinates.
                        string name = string.Format("Template V: {0} H: {1}", vertical, horizontal).ToUniqueString(templatesByName.Keys);
                        var newTemplate = new MatrixCostEstimateTemplate(matrix, name, itemCreationRange.CostEstimateMode);
                        newTemplates.Add(newTemplate);
                        templateId = newTemplate.Id;
                    }
                    else
                    {
                        templateId = templateIdOpt.Value;
                    }

                    // Every matrix attribute starts at zero on a newly created item.
                    Dictionary<Guid, decimal> attributeDict = matrix.MatrixAttributeList.Items.ToDictionary(i => i.Id, i => decimal.Zero);
                    // No existing names are passed here, unlike the single-item and paste paths.
                    string itemName = _matrixItemNameCreateDomainService.MatrixItemNameGenerator(vertical, horizontal, null);
                    MatrixItem newItem = new MatrixItem(matrix.Id, itemName, vertical, horizontal, templateId);
                    newItem.Attributes.AddRange(attributeDict);
                    newItems.Add(newItem);
                }
            }

            // New templates are added before the items that reference them by id.
            matrix.AddTemplates(projectId, newTemplates);
            // The returned ids are whatever AddMatrixItems reports for the batch.
            return matrix.AddMatrixItems(projectId, newItems).ToList();
        }

        /// <summary>
        /// Used only when the requested shared template name is not already in the matrix. A blank
        /// name is rejected before anything is added.
        /// </summary>
        private Guid CreateMatrixCostEstimateTemplate(Guid projectId, IMatrix matrix, string templateName, CostEstimateCalculationMode calculationMode)
        {
            if (templateName.IsNullOrWhiteSpace())
            {
                throw new ExpertEstimationException("A template name must be provided to create a Cost Estimate Template.");
            }

            var newTemplate = matrix.AddTemplate(projectId, templateName, calculationMode);
            return newTemplate.Id;
        }

        /// <summary>
        /// Attribute names in clipboard models are matched case-insensitively under the current
        /// culture. Two matrix attributes whose names differ only by case make ToDictionary throw.
        /// </summary>
        public MatrixItem[] PasteMatrixItemsFromClipboard(Guid projectId, Guid matrixId, IList<MatrixItemClipboardModel> items)
        {
            IMatrix matrix = GetMatrix(projectId, matrixId, UnitOfWork);
            var matrixAttributesByName =
                matrix.MatrixAttributeList.Items.ToDictionary(item => item.Name, item => item, StringComparer.CurrentCultureIgnoreCase);

            return PasteMatrixItemsFromClipboard(projectId, matrix, items, matrixAttributesByName);
        }

        /// <summary>
        /// Each re-insert model is handed to the re-insert service with the resolved matrix.
        /// ToArray runs all of them before the ids are read.
        /// </summary>
        public ReInsertMatrixItemsResponse ReInsert(Guid projectId, Guid matrixId, IEnumerable<MatrixItemReInsertModel> reInsertModels)
        {
            var matrix = GetMatrix(projectId, matrixId, UnitOfWork);
            var newMatrixItems = reInsertModels
                .Select(reInsertModel => _matrixItemReInsertDomainService.FromReInsertModel(projectId, matrix, reInsertModel))
                .ToArray();

            return new ReInsertMatrixItemsResponse { NewMatrixItemIds = newMatrixItems.Select(s => s.Id).ToList() };
        }

        /// <summary>
        /// Adds run before updates, and both share the same matrix instance and attribute lookup.
        /// </summary>
        public PasteMatrixItemResponse PasteAndUpdateMatrixItemsFromClipboard(Guid projectId, int clientId, Guid matrixId, List<MatrixItemPasteRequest> requests)
        {
            var response = new PasteMatrixItemResponse();

            IMatrix matrix = GetMatrix(projectId, matrixId, UnitOfWork);
            var matrixAttributesByName =
                matrix.MatrixAttributeList.Items.ToDictionary(item => item.Name, item => item, StringComparer.CurrentCultureIgnoreCase);

            AddNewItemsFromClipboard(projectId, requests, response, matrix, matrixAttributesByName);
            UpdateExistingItemsFromClipboard(projectId, clientId, matrixId, requests, response, matrix, matrixAttributesByName);

            return response;
        }

        /// <summary>
        /// Only requests classified as adds are handled here. Their clipboard models are renamed in
        /// place before being pasted.
        /// </summary>
        private void AddNewItemsFromClipboard(
            Guid projectId,
            List<MatrixItemPasteRequest> requests,
            PasteMatrixItemResponse response,
            IMatrix matrix,
            Dictionary<string, MatrixAttribute> matrixAttributesByName)
        {
            var addItems = requests.Where(IsPasteAdd).Select(item => item.ClipboardModel).ToArray();
            if (addItems.Length == 0)
            {
                return;
            }

            // A snapshot of names existing before this paste; new names are made unique against
            // it.
            string[] matrixItems = matrix.MatrixItemList.Items.Select(matrixItem => matrixItem.MatrixItemName).ToArray();
            foreach (var addItem in addItems)
            {
                // A blank name is generated from the item's location; a given name is made unique
                // instead.
                if (addItem.Name.IsNullOrWhiteSpace())
                {
                    addItem.Name = _matrixItemNameCreateDomainService.MatrixItemNameGenerator(addItem.Vertical, addItem.Horizontal, matrixItems);
                }
                else
                {
                    addItem.Name = addItem.Name.ToUniqueString(matrixItems);
                }
            }

            foreach (var matrixItem in PasteMatrixItemsFromClipboard(projectId, matrix, addItems, matrixAttributesByName))
            {
                response.Inserted.Add(CreateMatrixItemPasteResponseDto(matrix, matrixItem));
            }
        }

        /// <summary>
        /// Builds the response entry for an item. It throws if the item's template id is not in the
        /// matrix, and it reports attributes by name.
        /// </summary>
        private MatrixItemPasteResponseDto CreateMatrixItemPasteResponseDto(IMatrix matrix, MatrixItem matrixItem)
        {
            var matrixCostEstimate = matrix.GetTemplate(matrixItem.MatrixCostEstimateTemplateId);
            if (matrixCostEstimate == null)
            {
                throw new MatrixCostEstimateTemplateNotFoundException(matrix.Id, matrixItem.MatrixCostEstimateTemplateId);
            }

            return new MatrixItemPasteResponseDto(matrix.Id, matrixItem.Id,
                matrixItem.Location,
                matrixItem.MatrixItemName,
                matrixCostEstimate.Name,
                GetPasteResponseAttributes(matrixItem.Attributes, matrix.MatrixAttributeList.Items));
        }

        /// <summary>
        /// Creates one item per clipboard model through matrix.AddItem, resolving the template by
        /// name. Attribute keys that name no matrix attribute are dropped. If two keys match the
        /// same attribute case-insensitively, ToDictionary throws on the duplicate id.
        /// </summary>
        private MatrixItem[] PasteMatrixItemsFromClipboard(
            Guid projectId,
            IMatrix matrix,
            IList<MatrixItemClipboardModel> items,
            Dictionary<string, MatrixAttribute> matrixAttributesByName)
        {
            var matrixItems = items.Select(mi =>
            {
                var dictionary = mi.Attributes.Where(item => matrixAttributesByName.ContainsKey(item.Key))
                                   .ToDictionary(item => matrixAttributesByName[item.Key].Id, item => item.Value);

                return matrix.AddItem(
                    projectId,
                    mi.Name,
                    mi.Vertical,
                    mi.Horizontal,
                    mi.MatrixCostEstimateTemplateName,
                    mi.DefaultCostEstimateCalculationMode,
                    dictionary);
            });
            // The Select is lazy; ToArray is what actually calls AddItem for every model.
            return matrixItems.ToArray();
        }

        /// <summary>
        /// A name-only conflict (free location) and None both count as adds; every other conflict type is handled as an
        /// update of the item at the same location.
        /// </summary>
        private static bool IsPasteAdd(MatrixItemPasteRequest request)
        {
            return request.Conflict == MatrixItemConflictType.Name ||
                   request.Conflict == MatrixItemConflictType.None;
        }

        /// <summary>
        /// The exact complement of IsPasteAdd, so each request is handled by exactly one of the add
        /// and update passes.
        /// </summary>
        private static bool IsPasteUpdate(MatrixItemPasteRequest request)
        {
            return !IsPasteAdd(request);
        }

        /// <summary>
        /// Maps attribute ids to names, keeping only Input attributes. Output attributes and ids
        /// unknown to the matrix are left out of the response.
        /// </summary>
        private Dictionary<string, decimal> GetPasteResponseAttributes(IDictionary<Guid, decimal> attributes, IEnumerable<MatrixAttribute> matrixAttributes)
        {
            var result = new Dictionary<string, decimal>();

            foreach (var attribute in attributes)
            {
                var matrixAttribute =
                    matrixAttributes.FirstOrDefault(item => item.AttributeType == MatrixAttributeType.Input &&
                                                            item.Id == attribute.Key);

                if (matrixAttribute != null)
                {
                    result.Add(matrixAttribute.Name, attribute.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Existing item names are passed so the generated name can avoid them.
        /// </summary>
        private MatrixItem Create(Guid projectId, IMatrix matrix, string templateName, int vertical, int horizontal, CostEstimateCalculationMode defaultEstimateMode)
        {
            string newItemName =
                _matrixItemNameCreateDomainService.MatrixItemNameGenerator(vertical, horizontal, matrix.MatrixItemList.Items.Select(mi => mi.MatrixItemName).ToArray());

            return matrix.AddItem(projectId, newItemName, vertical, horizontal, templateName, defaultEstimateMode);
        }

        /// <summary>
        /// Loads the aggregate for writing within the given unit of work. A missing aggregate
        /// raises a generic exception carrying the project id. A missing matrix raises
        /// MatrixNotFoundException.
        /// </summary>
        private IMatrix GetMatrix(Guid projectId, Guid matrixId, IUnitOfWork unitOfWork)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, unitOfWork);
            if (matrices == null)
            {
                throw new ExpertEstimationException(AggregateExceptionFormattedMessage.FormatWith(projectId));
            }
            if (!matrices.ItemsById.TryGetValue(matrixId, out IMatrix matrix))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }
            return matrix;
        }

        /// <summary>
        /// Attribute names not in the matrix are ignored. Setting an Output attribute throws, which
        /// ends the whole paste call; values already set earlier are not undone here.
        /// </summary>
        private static void UpdateAttributesValue(Guid projectId, Guid matrixId, MatrixItemClipboardModel update, MatrixItem existingMatrixItem, Dictionary<string, MatrixAttribute> matrixAttributesByName)
        {
            foreach (var updateAttribute in update.Attributes)
            {
                if (!matrixAttributesByName.TryGetValue(updateAttribute.Key, out var matrixAttribute))
                {
                    continue;
                }

                if (matrixAttribute.AttributeType == MatrixAttributeType.Output)
                {
                    throw new ExpertEstimationException("Cannot set value on an Output Matrix Attribute.");
                }
                existingMatrixItem.SetAttributeValue(projectId, matrixId, matrixAttribute.Id, updateAttribute.Value);
            }
        }

        /// <summary>
        /// Each update targets the item at the same vertical and horizontal location. A location
        /// with no item adds an error message and the pass continues with the next request.
        /// </summary>
        private void UpdateExistingItemsFromClipboard(
            Guid projectId,
            int clientId,
            Guid matrixId,
            List<MatrixItemPasteRequest> requests,
            PasteMatrixItemResponse response,
            IMatrix matrix,
            Dictionary<string, MatrixAttribute> matrixAttributesByName)
        {
            var updateItems = requests.Where(IsPasteUpdate).Select(item => item.ClipboardModel).ToArray();
            for (int i = 0; i < updateItems.Length; i++)
            {
                MatrixItemClipboardModel update = updateItems[i];
                MatrixItem existingMatrixItem = matrix.MatrixItemList.Items.FirstOrDefault(item => item.Location.Vertical == update.Vertical && item.Location.Horizontal == update.Horizontal);
                if (existingMatrixItem is null)
                {
                    response.ErrorMessages.Add(new ResponseMessage { ErrorMessage = Resources.MatrixItemLocationNotFoundMessage.FormatWith(update.Vertical, update.Horizontal, matrix.Name) });
                    continue;
                }

                // Recorded before the name, attributes or template are changed.
                response.Original.Add(CreateMatrixItemPasteResponseDto(matrix, existingMatrixItem));

                // A rename is tried only when a non-blank name differs from the current one. If it
                // fails, the error is reported and the item's attributes and template are left
                // untouched.
                if (!update.Name.IsNullOrWhiteSpace() && update.Name != existingMatrixItem.MatrixItemName)
                {
                    if (!TryUpdateName(projectId, clientId, matrix, existingMatrixItem, update.Name, out string nameError))
                    {
                        response.ErrorMessages.Add(new ResponseMessage { ErrorMessage = nameError });
                        continue;
                    }
                }

                UpdateAttributesValue(projectId, matrixId, update, existingMatrixItem, matrixAttributesByName);
                UpdateCostEstimateTemplate(projectId, matrix, update.MatrixCostEstimateTemplateName, existingMatrixItem);
            }
        }
    }
}
