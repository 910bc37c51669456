/*
 * Gives the shared cost schedule clipboard base class the two pieces it needs for overhead rows:
 * the clipboard format tag and a way to build the clipboard model of the copied rows. The model is
 * not built on the client. Each copy sends the ids of the copied rows to the overhead query
 * service and returns the server's clipboard model as it comes back. Pasting is handled by the
 * paste strategies and other services passed through to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead
{
    /// <summary>
    /// The clipboard of the overhead cost schedule grid: copied rows go to the clipboard as the
    /// server's clipboard model of those items (with the resources, matrices, take-offs and notes
    /// they use) under the OverheadCostScheduleItem format.
    /// </summary>
    public class OverheadCostScheduleClipboardContext : CostScheduleClipboardContextBase<OverheadCostScheduleItemViewModel, OverheadCostScheduleItemDataModel, OverheadCostScheduleClipboardModel, OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Used only to fetch the clipboard model for copied rows.
        /// </summary>
        private readonly IOverheadCostScheduleQueryService _queryService;

        public OverheadCostScheduleClipboardContext(IClientEventBroker clientEventBroker, IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies,
            IUserColumnsProvider userColumnsProvider, ICostEstimateClientHelperService costEstimateClientHelperService, IClipboardManager clipboardManager,
            IOverheadCostScheduleQueryService queryService)
            : base(clientEventBroker, pasteStrategies, userColumnsProvider, costEstimateClientHelperService, clipboardManager)
        {
            _queryService = queryService;
        }

        /// <summary>
        /// The format under which the base class stores and looks up this grid's data.
        /// </summary>
        protected override ClipboardDataFormats ClipboardDataFormat => ClipboardDataFormats.OverheadCostScheduleItem;

        protected override OverheadCostScheduleClipboardModel GetClipboardModel(IEnumerable<OverheadCostScheduleItemViewModel> source)
        {
            // One query per copy, carrying only the rows' ids in the order of the source; an empty
            // source still sends a request with an empty id list.
            return _queryService.GetScheduleItemsForClipboard(new GetOverheadCostScheduleItemsForClipboardRequest
            {
                CostScheduleItemIds = source.Select(i => i.Id).ToList()
            }).OverheadCostScheduleClipboard;
        }
    }
}
