/*
 * Builds a flat list of parent/child usage tree nodes from three providers. PopulateData merges
 * direct and overhead cost schedule items into one array. It then takes each global define in name
 * order and adds a root node, followed by one child node for each item whose ReferencedDefines
 * holds a GlobalDefine-scoped reference with that define's name. Nodes is replaced in one step and
 * IsReady is set. A RefreshDataClientMessage repeats the build on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines.UsageTree
{
    /// <summary>
    /// Where the project's global defines are used: each define with the direct and overhead cost
    /// schedule items whose formulas referenced it in their last calculation. The tree is built
    /// from the providers when the screen is first shown and again on the refresh action.
    /// </summary>
    [ViewId(ViewIdReference.GlobalDefineUsageTreeViewModelViewModelViewId)]
    public class GlobalDefineUsageTreeViewModelViewModel : ViewModel, IAmASingleInstance,
        IHandle<RefreshDataClientMessage>
    {
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

        public GlobalDefineUsageTreeViewModelViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IGlobalDefinesProvider globalDefinesProvider, IDirectCostScheduleProvider directCostScheduleProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider)
            : base(clientEventBroker, securityProvider)
        {
            _globalDefinesProvider = globalDefinesProvider;
            _directCostScheduleProvider = directCostScheduleProvider;
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            DisplayName = "Global Define Usage Tree";
        }

        public BindableCollectionEx<GlobalDefineUsageTreeNodeViewModel> Nodes { get; } = new BindableCollectionEx<GlobalDefineUsageTreeNodeViewModel>();

        public override void PopulateData()
        {
            // The Cast lets direct and overhead items share one sequence. ToArray enumerates the
            // providers once instead of once per define.
            var items = _directCostScheduleProvider.Items.Cast<ICostScheduleItemDataModel>()
                .Concat(_overheadCostScheduleProvider.Items)
                .ToArray();
            var nodes = new List<GlobalDefineUsageTreeNodeViewModel>();
            foreach (var define in _globalDefinesProvider.Defines.OrderBy(d => d.Name))
            {
                // Root node: a ParentId of Guid.Empty marks it as top level, and its Id is the
                // define's Id, which its child nodes point to.
                nodes.Add(new GlobalDefineUsageTreeNodeViewModel(define.Id, Guid.Empty, define.Name, define.Description));
                // The name match is exact and case-sensitive, and only references with
                // GlobalDefine scope count. Any stops at the first match, so an item that
                // references the define several times still yields one node. Child Ids are new
                // Guids on every build. Example: with defines A and B and one item referencing A,
                // the rows are A, the item (parent A), B.
                nodes.AddRange(items
                    .Where(item => item.ReferencedDefines.Values.Any(r => r.Scope == DefinedValueType.GlobalDefine && r.Name == define.Name))
                    .Select(item => new GlobalDefineUsageTreeNodeViewModel(Guid.NewGuid(), define.Id, item.ItemNumber, item.Description)));
            }

            // One replacement of the bound collection instead of one change per node.
            Nodes.ReplaceWith(nodes.ToArray());
            IsReady = true;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            PopulateData();
        }

        public void Handle(RefreshDataClientMessage message)
        {
            // Rebuilt on the UI thread because the bound Nodes collection is replaced.
            Execute.OnUIThread(PopulateData);
        }
    }
}
