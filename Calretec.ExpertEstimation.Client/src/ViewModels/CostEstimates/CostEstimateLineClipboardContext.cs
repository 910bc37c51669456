/*
 * Copies a selection of estimate lines. They are sorted by line number, and the names of the
 * resources they use are sent to the resource query service, whose reply supplies the resource
 * schedule, take-off sets, take-off dependencies and code schedule that go with the lines. All of
 * it is put on the clipboard as one model. Copy waits on the service's reply before anything is
 * set on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// Clipboard context of the cost estimate grids. Copy writes the selected lines as a copied
    /// cost estimate (with the server's clipboard model of the resources they use) under the
    /// CostEstimate format, which the schedule and resource grids paste. Pastes into the lines go
    /// through the strategies registered for the cost estimate grid.
    /// </summary>
    public class CostEstimateLineClipboardContext : StrategyClipboardContextBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>
    {
        /// <summary>
        /// Turns resource names into the server's clipboard model of those resources.
        /// </summary>
        private readonly IResourceQueryService _resourceQueryService;
        /// <summary>
        /// Maps the lines' resource ids to local resources, to get their names.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;

        public CostEstimateLineClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager,
            IClientEventBroker clientEventBroker, IResourceQueryService resourceQueryService, IResourceProvider resourceProvider)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
            _resourceQueryService = resourceQueryService;
            _resourceProvider = resourceProvider;
        }

        public override void Copy(IEnumerable<CostEstimateLineViewModel> source, Action onCompleted = null)
        {
            // Sorting keeps the clipboard lines, and the Mode taken from the first line, in grid
            // order. An empty selection gives no lines, an empty name list and the enum's default
            // Mode.
            var lines = source.OrderBy(l => l.LineNumber).ToArray();
            var resourcesById = _resourceProvider.GetLocalResourcesById();
            // Names rather than ids are sent. A line whose resource id is not held locally adds no
            // name, though its line model still carries the ResourceId. Distinct asks once for a
            // resource used on several lines.
            var resources = _resourceQueryService.GetResourcesForClipboard(new GetResourcesForClipboardRequest
            {
                ResourceNames = lines.Where(l => l.ResourceId != null && resourcesById.ContainsKey(l.ResourceId.Value))
                    .Select(l => resourcesById[l.ResourceId.Value].Name).Distinct().ToList()
            }).ResourceClipboardModel;

            // ProjectId comes from the server's reply. Only the first line's AddMode is kept, as
            // the estimate's Mode. A null TakeOffSets becomes an empty list.
            var clipboardModel = new CostEstimateClipboardModel
            {
                ProjectId = resources.ProjectId,
                CostEstimate = new CostEstimateDetailsClipboardModel
                {
                    Mode = lines.FirstOrDefault()?.AddMode ?? default,
                    Lines = lines.Select(ToClipboardModel).ToList()
                },
                ResourceScheduleDetails = resources.ResourceScheduleDetails,
                TakeOffSets = resources.TakeOffSets?.ToList() ?? new List<TakeOffSetClipboardModel>(),
                ResourceTakeOffReferenceDependencies = resources.ResourceTakeOffReferenceDependencies,
                CodeScheduleDetails = resources.CodeScheduleDetails
            };

            // onCompleted is passed on to be called when the data is set.
            SetClipboardData(ClipboardDataFormats.CostEstimate, clipboardModel, onCompleted);
        }

        /// <summary>
        /// The line's values as entered; the line id goes into OriginalId.
        /// </summary>
        private static CostEstimateLineClipboardModel ToClipboardModel(CostEstimateLineViewModel line)
        {
            // The calculated ResourceQuantity goes along with the entered Quantity, Production and
            // Number. ResourceName, CompiledFormula and FormulaError are not copied. Each
            // referenced define is copied into its own clipboard model under the same key, so the
            // clipboard holds no calculator objects.
            return new CostEstimateLineClipboardModel
            {
                LineNumber = line.LineNumber,
                Name = line.Description,
                Formula = line.Formula,
                Quantity = line.Quantity,
                Production = line.Production,
                Number = line.Number,
                ResourceQuantity = line.ResourceQuantity,
                ResourceId = line.ResourceId,
                MatrixItemIdentifier = line.MatrixItemIdentifier == null
                    ? null
                    : new MatrixItemIdentifierClipboardModel
                    {
                        MatrixName = line.MatrixItemIdentifier.MatrixName,
                        MatrixItemName = line.MatrixItemIdentifier.MatrixItemName
                    },
                IsExcluded = line.IsExcluded,
                ReferencedDefines = line.ReferencedDefines.ToDictionary(k => k.Key, v => new ReferencedDefineClipboardModel
                {
                    Scope = v.Value.Scope,
                    Name = v.Value.Name,
                    Description = v.Value.Description,
                    Reference = v.Value.Reference,
                    Value = v.Value.Value
                }),
                Highlight = line.Highlight.GetString(),
                IsBold = line.IsBold,
                IsUnderlined = line.IsUnderlined,
                IsItalics = line.IsItalics,
                Tags = line.Tags,
                OriginalId = line.Id
            };
        }
    }
}
