using System;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Client parts that the server's messages and the screens' selections reach through the
    /// client's event broker.
    /// </summary>
    public class ScreenJoinsTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);

        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// The container subscribes what handles messages (IHandle): a spreadsheet the server adds
        /// reaches the attachments provider, which tells the screens.
        /// </summary>
        [Fact]
        public void UploadedSpreadsheetReachesTheAttachmentsProvider()
        {
            var provider = new ProjectAttachmentsProvider(Proxy<IProjectAttachmentsQueryService>(_ => new GetAllAttachmentsResponse()), _broker);
            provider.Load(CancellationToken.None);
            var added = new ProvidersTests.Handler<SpreadsheetAddedClientMessage>();
            _broker.Subscribe((IHandle)provider);
            _broker.Subscribe(added);

            var rates = new ProjectAttachmentDto { Id = Guid.NewGuid(), AttachmentId = Guid.NewGuid(), Name = "Rates", MimeType = MimeTypes.ExcelTypes[1] };
            _broker.PublishServerMessage(new ProjectAttachmentAddedMessage(Guid.NewGuid()) { Added = { rates } });

            Assert.True(added.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { "Rates" }, provider.Spreadsheets.Select(s => s.Name));
            GC.KeepAlive(added);
        }

        /// <summary>
        /// Add Category Subfolder can't run with no folder or the root selected, and can under a
        /// folder.
        /// </summary>
        [Fact]
        public void AddCategorySubfolderNeedsAFolderBelowTheRoot()
        {
            T Allowing<T>() where T : class => Proxy<T>(i => i.Method.ReturnType == typeof(bool) ? (object)true : null);
            var action = new AddCategorySubfolderAction(_broker, null, Allowing<ISecurityProvider>(), Proxy<IProductEditionProvider>(_ => Editions.PLATINUM));
            var state = new RibbonActionStateContext();
            state.UpdateMyOwnerIsReady(true);
            state.UpdateMyScopeIsActive(true);
            action.SetRibbonActionStateContext(state);
            void Select(FolderItemViewModel folder) =>
                action.Handle(new SelectionChangedClientMessage<FolderItemViewModel>(action.LockScope, new[] { folder }, folder));

            action.ReevaluateRibbonActionCanExecute(true);
            var withNone = action.CanExecute;
            Select(new FolderItemViewModel(Guid.Empty, null, "All Resources"));
            var withRoot = action.CanExecute;
            Select(new FolderItemViewModel(Guid.NewGuid(), Guid.Empty, "Labour"));

            Assert.Equal((false, false, true, ""), (withNone, withRoot, action.CanExecute, string.Join(";", action.CanExecuteFailedReasons)));
        }

        /// <summary>
        /// A matrix item's row gives the grid its attribute values by attribute id and its
        /// quantity, rate and total.
        /// </summary>
        [Fact]
        public void MatrixItemRowShowsItsAttributeValuesAndTotals()
        {
            var matrixId = Guid.NewGuid();
            var height = Guid.NewGuid();
            var dto = new MatrixWithItemsDto { Id = matrixId, Name = "Walls" };
            var item = new MatrixItemDto(matrixId, 1, 1) { Id = Guid.NewGuid(), Quantity = 8m, CalculatedRate = 20m };
            item.Attributes.Add(new MatrixItemAttributeDto { Id = height, Name = "Height", Value = 3m });
            dto.Items.Add(item);
            var matrix = new MatrixDataModel(dto);
            var provider = Proxy<IMatrixProvider>(i =>
            {
                if (i.Method.Name != "TryGetMatrix")
                {
                    return null;
                }

                i.Arguments[1] = matrix;
                return true;
            });
            var screen = new MatrixDetailViewModel(_broker, null, provider, matrixId);

            screen.PopulateData();

            var row = screen.Items.Single();
            Assert.Equal((3m, 8m, 20m, 160m), (row.Attributes[height].Value, row.Quantity, row.EstimatedRate.Value, row.EstimatedTotal.Value));
        }
    }
}
