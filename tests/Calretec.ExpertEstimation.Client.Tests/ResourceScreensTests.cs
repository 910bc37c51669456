using System;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class ResourceScreensTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// The resources job: the folders hang under the "All Resources" root, a folder shows the
        /// resources of it and its subfolders, and the focused folder reaches the ribbon actions.
        /// </summary>
        [Fact]
        public void ResourceExplorerShowsTheFocusedFolderWithItsSubfoldersAndPublishesTheFolder()
        {
            var projectId = Guid.NewGuid();
            var labour = new FolderModel(Guid.NewGuid(), Guid.Empty, "Labour", projectId, projectId, true);
            var trades = new FolderModel(Guid.NewGuid(), labour.Id, "Trades", projectId, projectId);
            var plant = new FolderModel(Guid.NewGuid(), Guid.Empty, "Plant", projectId, projectId, true);
            var resources = new[]
            {
                new ResourceModel { Name = "CARPENTER", FolderId = trades.Id },
                new ResourceModel { Name = "FOREMAN", FolderId = labour.Id },
                new ResourceModel { Name = "CRANE", FolderId = plant.Id }
            };
            var provider = Proxy<IResourceProvider>(i => i.Method.Name switch
            {
                nameof(IResourceProvider.GetLocalCategoryFolders) => new[] { labour, trades, plant },
                nameof(IResourceProvider.GetLocalResources) => resources,
                _ => i.Method.ReturnType.IsValueType ? Activator.CreateInstance(i.Method.ReturnType) : null
            });
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var screen = new ResourceExplorerViewModel(broker, null, provider);
            broker.Subscribe(screen);
            var labourPublished = new System.Threading.ManualResetEventSlim();
            var listener = new FolderListener(f =>
            {
                if (f?.Id == labour.Id)
                {
                    labourPublished.Set();
                }
            }, screen.LockScope);
            broker.Subscribe(listener);

            screen.PopulateData();
            Assert.Equal(3, screen.Items.Count);
            Assert.True(screen.Folders[0].IsRootElement());

            screen.FocusedFolder = screen.Folders.Single(f => f.Id == labour.Id);
            var folders = new GetLineItemsClientRequest<FolderItemViewModel>(screen.LockScope);
            broker.PublishClientRequest(folders, false);

            Assert.Equal(new[] { "CARPENTER", "FOREMAN" }, screen.Items.Select(r => r.Name).ToArray());
            Assert.Same(screen.Folders, folders.Items);
            // The broker hands messages over on another thread, so a later publish (the root's) may
            // come after the focused folder's.
            Assert.True(labourPublished.Wait(TimeSpan.FromSeconds(10)));
            GC.KeepAlive(listener);
        }

        /// <summary>
        /// Penalty rates are saved only with unique, non-empty names, as the sheet's list.
        /// </summary>
        [Fact]
        public void PenaltyRateClassificationsRefuseDuplicateNamesAndSaveTheSheetsList()
        {
            var sheetId = Guid.NewGuid();
            var provider = Proxy<IResourceCalculationTemplatesProvider>(i =>
                i.Method.Name == nameof(IResourceCalculationTemplatesProvider.GetPenaltyRateClassifications)
                    ? new BindableCollectionEx<PenaltyRateClassificationViewModel>(new[]
                    {
                        new PenaltyRateClassificationViewModel(Guid.Empty) { Name = "Ordinary", Factor = 1m },
                        new PenaltyRateClassificationViewModel(Guid.Empty) { Name = "Overtime", Factor = 1.5m }
                    }, false)
                    : null);
            var screen = new PenaltyRateClassificationsViewModel(new ClientEventBroker(new IMessageInterceptor[0]), null, provider, null, sheetId);
            screen.PopulateData();

            screen.PenaltyRateClassifications[1].Name = " ordinary ";
            var duplicate = new CanSaveClientRequest(screen.LockScope);
            screen.Handle(duplicate);
            screen.PenaltyRateClassifications[1].Name = "Double time";
            var unique = new CanSaveClientRequest(screen.LockScope);
            screen.Handle(unique);
            var data = new DataToSaveClientRequest<PenaltyRateClassificationMetadataListDto>(screen.LockScope);
            screen.Handle(data);

            Assert.False(duplicate.CanSave);
            Assert.True(unique.CanSave);
            Assert.Equal(sheetId, data.Data.CalculationSheetId);
            Assert.Equal(new[] { "Ordinary", "Double time" }, data.Data.PenaltyRateClassifications.Select(c => c.Name).ToArray());
        }

        private sealed class FolderListener : Caliburn.Micro.IHandle<SelectionChangedClientMessage<FolderItemViewModel>>, IHaveLockScope
        {
            private readonly Action<FolderItemViewModel> _onFolder;

            public FolderListener(Action<FolderItemViewModel> onFolder, Guid lockScope)
            {
                _onFolder = onFolder;
                LockScope = lockScope;
            }

            public Guid LockScope { get; private set; }

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;

            public void Handle(SelectionChangedClientMessage<FolderItemViewModel> message) => _onFolder(message.FocusedItem);
        }
    }
}
