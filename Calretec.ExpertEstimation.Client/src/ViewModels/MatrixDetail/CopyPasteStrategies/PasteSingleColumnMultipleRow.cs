/*
 * Pastes one clipboard column onto several matrix item rows. It first requests matrix detail to
 * get the matrix id and attributes. The target column is then mapped to either a fixed item field
 * (name or template) or an Input attribute with the same name. The clipboard rows are fitted to
 * the targets and checked, then become one update DTO per target row with non-blank data. These
 * DTOs are wrapped in a single update operation, which runs through an operation handler obtained
 * by a second client request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

using Calretec.ExpertEstimation.Extensions;

using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.CopyPasteStrategies
{
    /// <summary>
    /// Registered for the SingleColumnMultipleRow clipboard format.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.SingleColumnMultipleRow)]
    public class PasteSingleColumnMultipleRow : PasteStrategy<PasteData<MatrixItemViewModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly UpdateMatrixAttributeOperation.Factory _updateMatrixOperationFactory;

        /// <summary>
        /// The template id column maps to the template name field, so pasted text is sent as a
        /// template name, not as an id.
        /// </summary>
        private static readonly IDictionary<string, MatrixItemFields> MatrixItemFieldLookup =
            new Dictionary<string, MatrixItemFields>
            {
                { nameof(MatrixItemViewModel.MatrixItemName), MatrixItemFields.MatrixItemName },
                { nameof(MatrixItemViewModel.MatrixCostEstimateTemplateId), MatrixItemFields.MatrixCostEstimateTemplateName }
            };

        public PasteSingleColumnMultipleRow(IClientEventBroker clientEventBroker,
            UpdateMatrixAttributeOperation.Factory updateMatrixOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateMatrixOperationFactory = updateMatrixOperationFactory;
        }

        public override void Paste(Guid lockScope, PasteData<MatrixItemViewModel> pasteData)
        {
            // With no targets the method returns before publishing any request, so nothing
            // changes.
            if (pasteData.Targets == null)
            {
                return;
            }

            var request = new MatrixDetailClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request, true);

            // Throws if the column matches neither a fixed field nor an Input attribute, so no
            // operation is built or run.
            var updateDtos = GetUpdateRequestDtos(pasteData, request.Attributes);

            var operation = _updateMatrixOperationFactory(lockScope, request.MatrixId, updateDtos, true);

            // The operation is run through the handler taken from this second request, not
            // returned to the caller.
            var operationHandlerRequest = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(operationHandlerRequest, true);
            operationHandlerRequest.OperationHandler.Execute(operation);
        }

        private static bool TryGetMatchingAttributeId(
            IMatrixAttributeViewModel[] matrixInfoAttributes,
            string fieldName,
            out Guid? attributeId)
        {
            attributeId = null;
            if (matrixInfoAttributes.IsNullOrEmpty()) //Field is a matrix attribute, if no attributes, short circuit.
            {
                return false;
            }

            // Only Input (amount) attributes can match, by calvetro name. If names repeat, the first match
            // wins.
            var matchingAttribute = matrixInfoAttributes.FirstOrDefault(attribute => attribute.Name == fieldName && attribute.AttributeType == MatrixAttributeType.Input);
            // A missing match leaves attributeId null, so the method returns false.
            attributeId = matchingAttribute?.Id;
            return attributeId.HasValue;
        }

        private static bool CanAssignDataToTargetField(PasteData<MatrixItemViewModel> pasteData, string[] incomingData)
        {
            // The template column skips the per-value check because its text goes out as a
            // template name. Every other column needs all fitted values to pass
            // AssignmentInspector for the target property.
            return pasteData.Field == nameof(MatrixItemViewModel.MatrixCostEstimateTemplateId)
                   || incomingData.All(item => AssignmentInspector.CanAssignDataToTargetField(typeof(MatrixItemViewModel), pasteData.Field, item));
        }

        private static MatrixAttributeUpdateRequestDto[] GetUpdateRequestDtosHelper(PasteData<MatrixItemViewModel> pasteData, Func<MatrixItemViewModel, string, MatrixAttributeUpdateRequestDto> getUpdateRequestDtoFunc)
        {
            var parsedValues = ParseAndFitCsvDataToTargetField(pasteData);
            // Zip pairs targets and values by position and stops at the shorter sequence. Blank
            // values are dropped, so those rows get no DTO. For example, targets A, B, C with
            // values "5", " ", "7" give DTOs for A and C only.
            return pasteData.Targets.Zip(parsedValues, (viewModel, data) => new { ViewModel = viewModel, Data = data })
                .Where(item => item.Data.IsNotNullOrWhiteSpace()).Select(item => getUpdateRequestDtoFunc(item.ViewModel, item.Data)).ToArray();
        }

        private static MatrixAttributeUpdateRequestDto[] GetUpdateRequestDtos(PasteData<MatrixItemViewModel> pasteData, IMatrixAttributeViewModel[] matrixInfoAttributes)
        {

            // Fixed fields are looked up before attributes. An attribute whose name equals one of
            // the lookup keys is therefore never matched.
            if (MatrixItemFieldLookup.TryGetValue(pasteData.Field, out var fieldName))
            {
                return GetUpdateRequestDtosHelper(pasteData, (viewModel, data) => GetUpdateRequestDto(fieldName, viewModel, data));
            }

            if (TryGetMatchingAttributeId(matrixInfoAttributes, pasteData.Field, out var matchingAttribute))
            {
                return GetUpdateRequestDtosHelper(pasteData, (viewModel, data) => GetUpdateRequestDto(matchingAttribute.Value, viewModel, data));
            }

            throw new ExpertEstimationException($"Unable to map {pasteData.Field} to MatrixItemFields enum.");
        }

        private static MatrixAttributeUpdateRequestDto GetUpdateRequestDto(MatrixItemFields fieldName, MatrixItemViewModel itemViewModel, string data)
        {
            // The item's vertical and horizontal values form the location that identifies the row
            // to update.
            var updateRequest = new MatrixAttributeUpdateRequestDto
            {
                Location = new MatrixItemLocation(itemViewModel.Vertical, itemViewModel.Horizontal)
            };

            switch (fieldName)
            {
                case MatrixItemFields.MatrixCostEstimateTemplateName:
                    updateRequest.MatrixCostEstimateTemplateName = data;
                    break;
                case MatrixItemFields.MatrixItemName:
                    updateRequest.ReplacementMatrixItemName = data;
                    break;
                default:
                    // Only reachable with a value outside the two lookup entries, which
                    // GetUpdateRequestDtos never passes.
                    throw new ExpertEstimationException($"PasteCell does not currently support MatrixItemField {fieldName}.");
            }

            return updateRequest;
        }

        private static MatrixAttributeUpdateRequestDto GetUpdateRequestDto(Guid matchingAttribute, MatrixItemViewModel itemViewModel, string data)
        {
            var matchingAttributeRequest = new MatrixAttributeUpdateRequestDto
            {
                Location = new MatrixItemLocation(itemViewModel.Vertical, itemViewModel.Horizontal)
            };

            // Parsing uses the current culture. Text that does not parse, such as "abc", still
            // produces a DTO with the location but no new values.
            if (matchingAttribute != Guid.Empty && decimal.TryParse(data, out var newDecimal))
            {
                matchingAttributeRequest.NewValues.Add(matchingAttribute, newDecimal);
            }

            return matchingAttributeRequest;
        }

        private static IEnumerable<string> ParseAndFitCsvDataToTargetField(PasteData<MatrixItemViewModel> pasteData)
        {
            // The header row is excluded. If any fitted value fails the check, the whole paste is
            // rejected before any DTO is built.
            var incomingData = pasteData.Targets.FitPasteDataFor(pasteData.ParsedCsv.ParsedRowsWithoutHeader);
            if (!CanAssignDataToTargetField(pasteData, incomingData))
            {
                throw new ExpertEstimationException("Clipboard data is not valid for the selected column.");
            }

            return incomingData;
        }
    }
}
