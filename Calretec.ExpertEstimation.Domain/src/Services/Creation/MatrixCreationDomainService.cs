/*
 * Creates matrices in a project's matrices aggregate, either one empty matrix or a batch from a
 * clipboard request, and returns DTOs that map each pasted id to its new id. Each public method
 * loads the aggregate for writing through the base class's unit of work, and the paste paths also
 * read the resource schedule so pasted cost estimates can use the project's current resources. A
 * new-matrix paste updates project currencies, then for each matrix adds defines, attributes and
 * templates, pastes each template's estimate and passes the items to the matrix item service.
 * Paste-and-update runs that paste first, then merges a second request into existing matrices
 * matched by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// Keeps no per-call state; each public method reloads the aggregates it needs, so calls do not
    /// depend on one another.
    /// </summary>
    public class MatrixCreationDomainService : DomainServiceThatWritesAggregates, IMatrixCreationDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly ICostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;
        private readonly IMatrixDtoDomainService _matrixDtoDomainService;
        private readonly IMatrixItemCreationDomainService _matrixItemCreationDomainService;

        /// <summary>
        /// The unit of work goes to the base class and comes back as UnitOfWork, which every
        /// GetForWrite call here passes along.
        /// </summary>
        public MatrixCreationDomainService(
            IUnitOfWork unitOfWork,
            IMatricesRepository matricesRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IMatrixItemCreationDomainService matrixItemCreationDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            ICostEstimatesUpdateDomainService costEstimatesUpdateDomainService,
            IMatrixDtoDomainService matrixDtoDomainService
        ) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
            _matrixDtoDomainService = matrixDtoDomainService;
            _matrixItemCreationDomainService = matrixItemCreationDomainService;
        }

        /// <summary>
        /// Adds one matrix with whatever values AddMatrix(projectId) gives it and wraps its DTO in
        /// a one-element AddedItems list.
        /// </summary>
        public AddMatrixResponse Create(Guid projectId)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            var newMatrix = matrices.AddMatrix(projectId);

            return new AddMatrixResponse()
            {
                AddedItems = new List<MatrixDto>()
                {
                    _matrixDtoDomainService.ToMatrixDto(newMatrix)
                }
            };
        }
        
        /// <summary>
        /// The resource schedule is loaded read-only; its values, as an IUpdatableResource array,
        /// are the current resources that pasted estimates are pasted against.
        /// </summary>
        public PasteMatricesResponse PasteMatricesFromClipboard(Guid projectId, MatricesPasteRequestDto request)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            return PasteNewMatrices(projectId, request, matrices, resourceSchedule.ItemsById.Values.ToArray<IUpdatableResource>());
        }

        /// <summary>
        /// Shared by both paste entry points; the caller passes in the aggregate it already loaded,
        /// so in paste-and-update the new and the updated matrices are changed on the same
        /// instance. Each pasted matrix adds one entry to PastedMatrixIds and one to
        /// PasteResponses, in request order. An empty Matrices list gives an empty response, but
        /// currencies are still updated.
        /// </summary>
        private PasteMatricesResponse PasteNewMatrices(Guid projectId, MatricesPasteRequestDto request, Matrices matrices, IUpdatableResource[] resources)
        {
            var response = new PasteMatricesResponse();
            // Currencies are updated only when the request carries a list, and before any estimate
            // is pasted; a null list leaves project currencies untouched.
            if (request.ResourceCurrenciesToUpdate != null)
            {
                _projectPropertiesDomainService.UpdateProjectCurrencies(projectId, new PasteProjectCurrenciesRequest()
                {
                    NewProjectCurrencies = request.ResourceCurrenciesToUpdate
                });
            }
            
            // Computed once from the request's global define and take-off set resolutions and
            // reused for every template's pasted estimate below.
            var changedDefines = CostEstimateLineHelper.GetChangedDefines(request.GlobalDefineResolutions, request.TakeOffSetResolutions);

            foreach (var pastedMatrix in request.Matrices)
            {
                // Each pasted matrix becomes a new matrix with its own new id; the clipboard id
                // survives only as PastedId in the response.
                var matrix = matrices.AddMatrix(projectId, pastedMatrix.Name, pastedMatrix.Description, pastedMatrix.Unit, pastedMatrix.DefaultQuantity);
                matrix.AddDefines(projectId, pastedMatrix.Defines.Select(d => new MatrixDefineDto()
                {
                    Name = d.Name,
                    Description = d.Description,
                    Value = d.Value,
                    SortOrder = d.SortOrder
                }).ToArray());
                // The clipboard Type is copied into AttributeType; the other fields keep their
                // names.
                matrix.AddAttributes(projectId, pastedMatrix.Attributes.Select(a => new MatrixAttributeMetadataDto()
                {
                    Name = a.Name,
                    Description = a.Description,
                    AttributeType = a.Type,
                    SortOrder = a.SortOrder
                }).ToArray());

                // Collects one pasted-id to new-id pair per template so the caller can map
                // clipboard templates to the ones created here.
                var itemIdLookup = new List<ItemIdLookupsContext>();
                foreach (var template in pastedMatrix.CostEstimateTemplates)
                {
                    // The template is created with the pasted estimate's mode, and its
                    // CostEstimate is then filled by PasteEstimate below.
                    var newTemplate = matrix.AddTemplate(projectId, template.Name, template.CostEstimate.Mode, template.Quantity);
                    var itemIds = new ItemIdLookupsContext()
                    {
                        PastedId = template.Id,
                        NewItemId = newTemplate.Id
                    };

                    // Fills the new template's estimate from the clipboard estimate, using the
                    // current resources and the request's resource id lookup; no matrices are
                    // passed, and quantityFactor 1.0 leaves quantities unscaled. The same itemIds
                    // object is then stored in the lookup list.
                    _costEstimatesUpdateDomainService.PasteEstimate(projectId,
                                                                    template.CostEstimate,
                                                                    template.CostEstimate.Mode,
                                                                    newTemplate.CostEstimate,
                                                                    resources,
                                                                    matrices: null,
                                                                    request.ResourceIdUpdateLookup,
                                                                    changedDefines,
                                                                    itemIds,
                                                                    costEstimateLineCountMustMatchExistingData: false,
                                                                    mapOverExistingCostEstimateLines: true, 
                                                                    convertClipboardLinesToSourceEstimateMode: false,
                                                                    quantityFactor: 1.0m);
                    
                    itemIdLookup.Add(itemIds);
                }

                // Items are pasted only after all templates of this matrix exist, under the new
                // matrix id.
                _matrixItemCreationDomainService.PasteMatrixItemsFromClipboard(projectId, matrix.Id, pastedMatrix.Items);
                
                response.PastedMatrixIds.Add(matrix.Id);

                // For example, pasting two matrices with three templates each adds two entries,
                // each carrying three template mappings.
                response.PasteResponses.Add(new MatrixPasteResponseDto()
                {
                    PastedId = pastedMatrix.Id,
                    NewItemId = matrix.Id,
                    MatrixCostEstimateTemplateMapping = itemIdLookup.ToArray()
                });
            }

            return response;
        }

        /// <summary>
        /// The two requests play different roles: every matrix in pasteRequest is added as new,
        /// while a matrix in updateRequest is applied only to an existing matrix with exactly the
        /// same name. An update entry with no match is skipped and gets no response entry.
        /// </summary>
        public PasteAndUpdateMatricesResponse PasteAndUpdateMatricesFromClipboard(Guid projectId, MatricesPasteRequestDto pasteRequest, MatricesPasteRequestDto updateRequest)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            // The name lookup is built before the paste, so matrices added from pasteRequest are
            // never targets for updateRequest.
            var existingMatrices = matrices.ItemsById.Values.ToDictionaryWithCapacity(i => i.Name);

            var pasteResponse = PasteNewMatrices(projectId, pasteRequest, matrices, resourceSchedule.ItemsById.Values.ToArray<IUpdatableResource>());

            // Changed defines come from pasteRequest's resolutions, not updateRequest's, yet they
            // are used for the update-request templates below.
            var changedDefines = CostEstimateLineHelper.GetChangedDefines(pasteRequest.GlobalDefineResolutions, pasteRequest.TakeOffSetResolutions);

            foreach (var pastedMatrix in updateRequest.Matrices)
            {
                if (existingMatrices.TryGetValue(pastedMatrix.Name, out var existingMatrix))
                {
                    // Of the matrix's own fields only the unit is overwritten; name, description
                    // and default quantity stay as they are.
                    existingMatrix.SetUnit(projectId, pastedMatrix.Unit);

                    // This HashSet compares names exactly, so an attribute that differs only in
                    // case is treated as missing and passed to AddAttributes.
                    var existingAttributeNames = existingMatrix.MatrixAttributeList.Items.Select(i => i.Name).ToHashSet();
                    var missingAttributes = pastedMatrix.Attributes.Where(i => !existingAttributeNames.Contains(i.Name)).Select(i => new MatrixAttributeMetadataDto()
                    {
                        AttributeType = i.Type,
                        Name = i.Name,
                        Description = i.Description,
                        SortOrder = i.SortOrder
                    }).ToArray();
                    existingMatrix.AddAttributes(projectId, missingAttributes);

                    // Unlike attributes, defines are not filtered against the existing ones; every
                    // pasted define goes to AddDefines.
                    var defines = pastedMatrix.Defines.Select(d => new MatrixDefineDto()
                    {
                        Name = d.Name,
                        Description = d.Description,
                        Value = d.Value,
                        SortOrder = d.SortOrder
                    }).ToArray();
                    existingMatrix.AddDefines(projectId, defines);

                    var itemIdLookup = new List<ItemIdLookupsContext>();
                    foreach (var template in pastedMatrix.CostEstimateTemplates)
                    {
                        // Every pasted template goes to AddTemplate, with no check against the
                        // matrix's existing templates.
                        var newTemplate = existingMatrix.AddTemplate(projectId, template.Name, template.CostEstimate.Mode, template.Quantity);
                        var itemIds = new ItemIdLookupsContext()
                        {
                            PastedId = template.Id,
                            NewItemId = newTemplate.Id
                        };

                        // Same call as in PasteNewMatrices, except that the resources are the
                        // schedule values themselves and the resource id lookup comes from
                        // updateRequest.
                        _costEstimatesUpdateDomainService.PasteEstimate(projectId,
                                                                        template.CostEstimate,
                                                                        template.CostEstimate.Mode,
                                                                        newTemplate.CostEstimate,
                                                                        currentProjectResources: resourceSchedule.ItemsById.Values,
                                                                        matrices: null,
                                                                        newResourceIdByPastedResourceId: updateRequest.ResourceIdUpdateLookup,
                                                                        changedDefines,
                                                                        itemIds,
                                                                        costEstimateLineCountMustMatchExistingData: false,
                                                                        mapOverExistingCostEstimateLines: true, 
                                                                        convertClipboardLinesToSourceEstimateMode: false,
                                                                        quantityFactor: 1.0m);
                        
                        itemIdLookup.Add(itemIds);
                    }

                    // An updated matrix reports its existing id as NewItemId, and its entry is
                    // appended after those for the newly pasted matrices.
                    var response = new MatrixPasteResponseDto()
                    {
                        PastedId = pastedMatrix.Id,
                        NewItemId = existingMatrix.Id,
                        MatrixCostEstimateTemplateMapping = itemIdLookup.ToArray()
                    };
                    pasteResponse.PasteResponses.Add(response);

                    // Items are matched by calvetro name, but attributes are matched by
                    // upper-invariant name. A pasted attribute key is compared in upper case too.
                    var existingItemLookup = existingMatrix.MatrixItemList.Items.ToDictionaryWithCapacity(i => i.MatrixItemName);
                    // Pasted items whose name matches no existing item are gathered here and
                    // created in one batch after the loop.
                    var missingMatrixItems = new List<MatrixItemClipboardModel>();
                    // For example, a pasted key "width" finds an attribute named "Width", because
                    // both sides become "WIDTH".
                    var attributeIdLookup = existingMatrix.MatrixAttributeList.Items.ToDictionaryWithCapacity(i => i.Name.ToUpperInvariant(), i => i.Id);
                    foreach (var pastedItem in pastedMatrix.Items)
                    {
                        // A matched item is updated in place, one attribute value at a time;
                        // nothing else on the item is changed.
                        if (existingItemLookup.TryGetValue(pastedItem.Name, out var existingItem))
                        {
                            // Attribute values whose key matches no attribute are dropped. With
                            // typeWasChanged false, a value equal to the current one raises
                            // no fact.
                            pastedItem.Attributes.Where(i => attributeIdLookup.ContainsKey(i.Key.ToUpperInvariant()))
                                      .ForEach(attribute =>
                                               {
                                                   // The lookup uses the same upper-cased key the
                                                   // filter just checked, so the indexer always finds
                                                   // it.
                                                   var attributeId = attributeIdLookup[attribute.Key.ToUpperInvariant()];
                                                   existingItem.SetAttributeValue(projectId: projectId,
                                                                                  matrixId: existingMatrix.Id,
                                                                                  attributeId: attributeId,
                                                                                  value: attribute.Value,
                                                                                  typeWasChanged: false);
                                               });
                        }
                        else
                        {
                            missingMatrixItems.Add(pastedItem);
                        }
                    }
                    
                    // Called even when the list is empty; the new items are created under the
                    // existing matrix's id.
                    _matrixItemCreationDomainService.PasteMatrixItemsFromClipboard(projectId, existingMatrix.Id, missingMatrixItems);
                }
            }

            // Only PasteResponses, which covers both new and updated matrices, is returned;
            // PastedMatrixIds from the new-matrix paste is not carried over.
            return new PasteAndUpdateMatricesResponse()
            {
                PasteResponses = pasteResponse.PasteResponses
            };
        }
    }
}
