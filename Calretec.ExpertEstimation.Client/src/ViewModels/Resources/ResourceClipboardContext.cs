using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Clipboard context of the resource schedule: copied rows go to the clipboard as the server's
    /// clipboard model of those resources under the Resource format, which AltPasteResources
    /// pastes; the grid's other strategies take cost estimates and single columns.
    /// </summary>
    public class ResourceClipboardContext : StrategyClipboardContextBase<ResourceItemViewModel, ResourceScheduleDetailsClipboardModel>
    {
        private readonly IResourceQueryService _resourceQueryService;

        public ResourceClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager,
            IClientEventBroker clientEventBroker, IResourceQueryService resourceQueryService)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
            _resourceQueryService = resourceQueryService;
        }

        public override void Copy(IEnumerable<ResourceItemViewModel> source, Action onCompleted = null)
        {
            var clipboardModel = _resourceQueryService.GetResourcesForClipboard(new GetResourcesForClipboardRequest
            {
                ResourceNames = source.Select(r => r.Name).ToList()
            }).ResourceClipboardModel;

            SetClipboardData(ClipboardDataFormats.Resource, clipboardModel, onCompleted);
        }
    }
}
