/*
 * Changes the cost estimate templates of one matrix in a project: names, quantities (optionally
 * prorating the estimate), flagged field updates, whole estimate line sets, pasted lines and
 * managed defines. Every public method loads the project's matrices for writing with the base
 * class's unit of work, finds the matrix by id or throws MatrixNotFoundException, then changes
 * templates in place. Several methods return what a template held before the change, so a caller
 * can undo it: UpdateQuantity's results feed RevertQuantities, and PasteCostEstimateLines's
 * snapshots feed RevertCostEstimateLinesPaste. Pastes and managed define saves also raise domain
 * facts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Matrices;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// The unit of work given to the constructor goes to the base class and comes back as
    /// UnitOfWork for every repository load below.
    /// </summary>
    public class MatrixCostEstimateTemplateUpdateDomainService : DomainServiceThatWritesAggregates, IMatrixCostEstimateTemplateUpdateDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IResourceScheduleRepository _resourceRepository;
        /// <summary>
        /// Used in both directions: Apply when a quantity change asks for prorata, Revert when that
        /// change is undone.
        /// </summary>
        private readonly IApplyProrata _prorataApplier;
        private readonly ICostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;
        /// <summary>
        /// Turns a template's managed defines into a dto list for the snapshot taken before a
        /// paste.
        /// </summary>
        private readonly IManagedDefinesDtoDomainService _managedDefineDefinesDtoDomainService;

        public MatrixCostEstimateTemplateUpdateDomainService(
            IUnitOfWork unitOfWork,
            IMatricesRepository matricesRepository,
            IResourceScheduleRepository resourceRepository,
            IApplyProrata prorataApplier,
            ICostEstimatesUpdateDomainService costEstimatesUpdateDomainService,
            IManagedDefinesDtoDomainService managedDefineDefinesDtoDomainService
        ) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
            _resourceRepository = resourceRepository;
            _prorataApplier = prorataApplier;
            _costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
            _managedDefineDefinesDtoDomainService = managedDefineDefinesDtoDomainService;
        }

        /// <summary>
        /// Returns each template's name as it was before the rename, so sending the result back
        /// restores the old names; Single throws if a requested id matches no template, and renames
        /// already made earlier in the loop stay applied.
        /// </summary>
        public UpdateMatrixCostEstimateTemplateNameDto[] UpdateName(Guid projectId, Guid matrixId, List<UpdateMatrixCostEstimateTemplateNameDto> updateRequests)
        {
            var result = new List<UpdateMatrixCostEstimateTemplateNameDto>();
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(matrixId, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }
            var matrixCostEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items.ToArray();

            foreach (var request in updateRequests)
            {
                var costEstimate = matrixCostEstimateTemplates.Single(m => m.Id == request.MatrixCostEstimateTemplateId);

                // Captured before SetName runs, so the dto holds the old name, not request.Name.
                result.Add(new UpdateMatrixCostEstimateTemplateNameDto()
                {
                    MatrixCostEstimateTemplateId = costEstimate.Id,
                    Name = costEstimate.Name
                });

                costEstimate.SetName(projectId, request.Name);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Sets new quantities and returns, for each template, its old quantity and, when prorata
        /// was requested, the original estimate that Apply reports; RevertQuantities takes this
        /// data back.
        /// </summary>
        public MatrixCostEstimateTemplateQuantityUpdateDto[] UpdateQuantity(Guid projectId, Guid matrixId, List<MatrixCostEstimateTemplateQuantityUpdateRequest> updateRequests)
        {
            var result = new List<MatrixCostEstimateTemplateQuantityUpdateDto>();
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(matrixId, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }
            var matrixCostEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items.ToArray();

            foreach (var request in updateRequests)
            {
                var costEstimate = matrixCostEstimateTemplates.Single(m => m.Id == request.MatrixCostEstimateTemplateId);
                OriginalCostEstimateOfProratedUpdate proratedUpdate = null;

                // Apply gets the old quantity, the new value and the template's estimate; when
                // prorata is not requested proratedUpdate stays null, and a revert then only
                // restores the quantity.
                if (request.ApplyProrata)
                {
                    proratedUpdate = _prorataApplier.Apply(costEstimate.Quantity, request.NewValue, costEstimate.CostEstimate);
                }

                // costEstimate.Quantity is still the old value here because SetQuantity only runs
                // after the dto is built.
                result.Add(new MatrixCostEstimateTemplateQuantityUpdateDto(
                    costEstimate.Id,
                    costEstimate.Name,
                    costEstimate.Quantity,
                    proratedUpdate
                ));

                costEstimate.SetQuantity(projectId, request.NewValue);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Each request's Fields flags choose what to change, and both Name and Quantity may be set
        /// in one request; nothing about the old values is returned.
        /// </summary>
        public UpdateMatrixCostEstimateTemplateFieldsResponse UpdateFields(RequestBase<UpdateMatrixCostEstimateTemplateFieldsRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var id = request.Request.MatrixId;
            var updateRequests = request.Request.Requests;
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(id, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, id);
            }
            var matrixCostEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items.ToArray();

            foreach (var req in updateRequests)
            {
                var readModel = matrixCostEstimateTemplates.FirstOrDefault(t => t.Id == req.MatrixCostEstimateTemplateId);

                if (req.Fields.HasFlag(MatrixCostEstimateTemplateFields.Name))
                {
                    // The check runs over every template in the matrix, including the one being
                    // renamed, so giving a template its current name also throws.
                    if (matrixCostEstimateTemplates.Any(t => t.Name == req.Name))
                    {
                        throw new ExpertEstimationException("Can't rename Cost Estimate Template as the name already exists.");
                    }

                    readModel.SetName(projectId, req.Name);
                }

                // Checked separately from Name, so a request flagged with both changes the name
                // first and then the quantity.
                if (req.Fields.HasFlag(MatrixCostEstimateTemplateFields.Quantity))
                {
                    readModel.SetQuantity(projectId, req.Quantity);
                }
            }

            return new UpdateMatrixCostEstimateTemplateFieldsResponse();
        }

        /// <summary>
        /// Undoes UpdateQuantity; it returns false at the first id with no matching template, and
        /// requests handled before that one stay applied.
        /// </summary>
        public bool RevertQuantities(Guid projectId, Guid matrixId, List<RevertMatrixCostEstimateTemplateQuantityUpdateRequest> revertRequests)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(matrixId, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var matrixCostEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items.ToArray();

            foreach (var revertRequest in revertRequests)
            {
                var costEstimate = matrixCostEstimateTemplates.FirstOrDefault(m => m.Id == revertRequest.Id);

                if (costEstimate == null)
                {
                    return false;
                }

                // A null CostEstimate means no prorata was applied, so only the quantity is
                // restored.
                if (revertRequest.CostEstimate != null)
                {
                    _prorataApplier.Revert(costEstimate.CostEstimate, revertRequest.CostEstimate);
                }

                // The quantity is set after the estimate revert, the reverse of UpdateQuantity,
                // which prorates before it sets the new quantity.
                costEstimate.SetQuantity(projectId, revertRequest.Quantity);
            }

            return true;
        }

        /// <summary>
        /// Replaces the template's estimate lines with the dto's Lines in the dto's Mode;
        /// GetTemplate finds the template inside the loaded matrix.
        /// </summary>
        public UpdateMatrixTemplateCostEstimateResponse UpdateMatrixCostEstimateTemplate(Guid projectId, Guid matrixId, Guid costEstimateTemplateId, UpdateCostEstimateDto costEstimateDto)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(matrixId, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var estimateTemplate = matrix.GetTemplate(costEstimateTemplateId, true);
            estimateTemplate.ResetCostEstimateLines(projectId, costEstimateDto.Mode, costEstimateDto.Lines);

            return new UpdateMatrixTemplateCostEstimateResponse();
        }

        /// <summary>
        /// Pastes the request's estimate lines into each target template and returns, per template,
        /// a snapshot of its estimate taken before the paste plus the ids of the pasted lines.
        /// </summary>
        public PasteCostEstimateLinesResponse PasteCostEstimateLines(
            Guid projectId,
            Guid matrixId,
            MatrixCostEstimateTemplateCostEstimatePasteRequestDto request
        )
        {
            var matrixCostEstimateTemplateCostEstimatePasteResponseDtos = new List<MatrixCostEstimateTemplateCostEstimatePasteResponseDto>();
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(matrixId, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // Keyed by ParentId, which is matched against template ids; ToDictionary throws on a
            // duplicate ParentId.
            var costEstimateTemplatesById = request.MatrixCostEstimateTemplates.ToDictionary(k => k.ParentId);

            // Templates not named in the request are skipped, and request entries with no matching
            // template produce no response.
            var costEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items
                .Where(t => costEstimateTemplatesById.ContainsKey(t.Id));

            // Resources and changed defines are built once and shared by all target templates.
            var availableResources = _resourceRepository.GetForRead(projectId).ItemsById.Values
                .ToArray();

            var changedDefines = CostEstimateLineHelper.GetChangedDefines(
                request.GlobalDefineResolutions,
                request.TakeOffSetResolutions
            );

            foreach (var matrixCostEstimateTemplate in costEstimateTemplates)
            {
                // The snapshot (estimate, name, quantity, managed defines) is taken before
                // PasteEstimate changes the estimate; RevertCostEstimateLinesPaste rebuilds the
                // template from it.
                var dto = new MatrixCostEstimateTemplateCostEstimatePasteResponseDto()
                {
                    CostEstimateTemplateId = matrixCostEstimateTemplate.Id,
                    CostEstimate = matrixCostEstimateTemplate.CostEstimate.ToDto<CostEstimateDto>(
                        matrixCostEstimateTemplate.Id, matrixCostEstimateTemplate.Name, matrixCostEstimateTemplate.Quantity)
                };

                dto.CostEstimate.ManagedDefines = _managedDefineDefinesDtoDomainService.CreateDefinesListDto(
                    projectId,
                    matrixCostEstimateTemplate.CostEstimate.ManagedDefines);

                // Scales pasted quantities by the template's quantity relative to the source
                // parent, e.g. template quantity 50 and SourceParentQuantity 200 give 50 / 200 =
                // 0.25; the factor stays 1 unless ReflectQuantityChange is true and the source
                // quantity is non-zero, which also avoids division by zero.
                var quantityScalar = 1.0M;

                if (costEstimateTemplatesById[matrixCostEstimateTemplate.Id].ReflectQuantityChange == true
                    && request.SourceParentQuantity != 0)
                {
                    quantityScalar = matrixCostEstimateTemplate.Quantity / request.SourceParentQuantity;
                }

                // Gets the same entry the dictionary holds for this template, for its mode
                // conversion and replace settings.
                var paste = request.MatrixCostEstimateTemplates.Single(t => t.ParentId == matrixCostEstimateTemplate.Id);
                // Pastes into the template's own CostEstimate object, so the change lands in the
                // loaded aggregate; ReplaceExistingCostEstimate decides whether existing lines are
                // mapped over.
                var pasteResponse = _costEstimatesUpdateDomainService.PasteEstimate(
                    projectId,
                    request.CostEstimate,
                    paste.ConvertEstimateToMode,
                    matrixCostEstimateTemplate.CostEstimate,
                    availableResources,
                    null,
                    request.ResourceIdUpdateLookup,
                    changedDefines,
                    itemLookupsContext: null,
                    costEstimateLineCountMustMatchExistingData: false,
                    mapOverExistingCostEstimateLines: paste.ReplaceExistingCostEstimate,
                    convertClipboardLinesToSourceEstimateMode: false,
                    quantityFactor: quantityScalar
                );

                // Line ids come from the paste response, so they are the lines this paste created
                // or mapped.
                dto.PastedCostEstimateLineIds = pasteResponse.EstimateLines.Select(ce => ce.Id).ToList();
                dto.CodeSetsPasteContext = request.CodeSetsPasteContext;

                matrixCostEstimateTemplateCostEstimatePasteResponseDtos.Add(dto);

                // Raised once per template that received lines, after its snapshot and line ids
                // are recorded.
                DomainFacts.Raise(new MatrixCostEstimateTemplateUpdated(projectId, matrixCostEstimateTemplate));
            }

            return new PasteCostEstimateLinesResponse
            {
                PasteResponses = matrixCostEstimateTemplateCostEstimatePasteResponseDtos
            };
        }

        /// <summary>
        /// Rebuilds each template's estimate from the snapshots that PasteCostEstimateLines
        /// returned, discarding whatever the paste added.
        /// </summary>
        public RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(
            Guid projectId,
            Guid matrixId,
            List<MatrixCostEstimateTemplateCostEstimatePasteResponseDto> requests)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(matrixId, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var matrixCostEstimateTemplatesIds = requests.Select(r => r.CostEstimateTemplateId).ToArray();

            var costEstimates = matrix.MatrixCostEstimateTemplateList.Items
                .Where(t => matrixCostEstimateTemplatesIds.Contains(t.Id));

            // ToDictionary throws if two snapshots share a template id; templates no longer in the
            // matrix are skipped by the filter above.
            var costEstimatesById = requests.ToDictionary(r => r.CostEstimateTemplateId);

            foreach (var db in costEstimates)
            {
                var dto = costEstimatesById[db.Id];

                // Every line is removed first, then the mode is set before any line is inserted,
                // so rebuilt lines enter an estimate already in the snapshot's mode.
                db.CostEstimate.RemoveAllLines(projectId);
                db.CostEstimate.SetMode(dto.CostEstimate.Mode);

                // Managed defines are restored only when the snapshot carries them; otherwise the
                // template keeps its current ones.
                if (dto.CostEstimate.ManagedDefines != null)
                {
                    db.UpdateManagedDefines(dto.CostEstimate.ManagedDefines);
                }

                foreach (var line in dto.CostEstimate.Lines)
                {
                    // Each line is recreated with its snapshot Id and LineNumber, so it comes back
                    // with the identity it had before the paste.
                    var readModelLine = new Domain.Entities.CostEstimateAggregate.CostEstimateLine(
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

                    db.CostEstimate.InsertLine(projectId, readModelLine);
                }
            }

            return new RevertCostEstimateLinesPasteResponse();
        }

        /// <summary>
        /// Replaces the managed defines of one template and raises two facts so that dependent
        /// calculations and listeners pick up the change.
        /// </summary>
        public SaveManagedDefinesForMatrixCostEstimateTemplateResponse SaveManagedDefines(
            Guid projectId,
            Guid matrixId,
            Guid matrixItemCostEstimateId,
            ManagedDefineListDto data)
        {
            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);

            if (matrices.ItemsById.TryGetValue(matrixId, out var matrix) == false)
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            var matrixCostEstimateTemplate = matrix.GetTemplate(matrixItemCostEstimateId, true);
            matrixCostEstimateTemplate.UpdateManagedDefines(data);

            // The first fact tells the scheduler to recalculate MatrixItems; the second carries
            // the template's new defines, with the template id passed in both id positions.
            DomainFacts.Raise(new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.MatrixItems));
            DomainFacts.Raise(new MatrixItemCostEstimateTemplateManagedDefinesChanged(
                projectId,
                matrixId,
                matrixItemCostEstimateId,
                matrixItemCostEstimateId,
                matrixCostEstimateTemplate.CostEstimate.ManagedDefines));

            return new SaveManagedDefinesForMatrixCostEstimateTemplateResponse();
        }
    }
}
