/*
 * Tests three screens. The spreadsheets screen's Sync runs against a server copy through a full
 * client shell. Without a server, the spreadsheets screen's filtering and the matrix detail
 * screen's answers are each wired to a bare broker with no interceptors, and to providers faked by
 * Castle interface proxies. These proxies have no target: a delegate answers every call by looking
 * at the invoked method's name and arguments. Screens are subscribed to the broker before any
 * request is published.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Autofac.Builder;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.GlobalDefines.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using OfficeOpenXml;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    [Collection(nameof(ServerFixture))]
    public class SpreadsheetAndMatrixScreensTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// One generator is shared by every test in the class.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ServerFixture _fixture;

        public SpreadsheetAndMatrixScreensTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Builds a proxy of interface T with no implementation behind it; the Answers interceptor
        /// passes each call to the delegate.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// Each call gives fresh ids, so spreadsheets made here can be told apart by Id even when
        /// names match.
        /// </summary>
        private static SpreadsheetDataModel Spreadsheet(string name) =>
            new SpreadsheetDataModel(new ProjectAttachmentDataModel(new ProjectAttachmentDto { Id = Guid.NewGuid(), AttachmentId = Guid.NewGuid(), Name = name }));

        /// <summary>
        /// Home › Spreadsheets on a spreadsheet whose named cell Labour holds 12, linked to the
        /// global define LAB, which holds 10: on the screen's properties pane, with LAB's row
        /// selected, Sync gives LAB the cell's value on the server.
        /// </summary>
        [Fact]
        public void SyncOnTheSpreadsheetsPaneGivesTheSelectedDefineItsCellsValue()
        {
            using var client = new ClientShell(_fixture);
            // The user's licence is for an edition that edits and syncs.
            TakeOffAndLayoutTests.LicensedForPremium();
            // The spreadsheet is uploaded before the define is saved, because the define takes its
            // SpreadsheetId from the provider's single spreadsheet.
            client.OpenNewProject(() =>
            {
                using var package = new ExcelPackage();
                var sheet = package.Workbook.Worksheets.Add("Rates");
                // B2 holds 12 and the workbook name Labour points to it; the define below names
                // the same reference, so Sync reads 12 from this cell.
                sheet.Cells["B2"].Value = 12d;
                package.Workbook.Names.Add("Labour", sheet.Cells["B2"]);
                IoC.Container.Resolve<IProjectAttachmentCommandService>().AddSpreadsheet(new UploadSpreadsheetRequest { Filename = "rates.xlsx", ByteArray = package.GetAsByteArray() });
                var defines = IoC.Container.Resolve<IGlobalDefinesProvider>();
                // The provider is loaded first so that its list id and version are known for the
                // save.
                defines.Load(CancellationToken.None);
                var locks = IoC.Container.Resolve<ILockManager>();
                // The save runs while the list's lock is held; the lock is taken under a fresh
                // scope and released straight after.
                var listLock = locks.Acquire(defines.GlobalDefinesListId, Guid.NewGuid());
                IoC.Container.Resolve<IGlobalDefineCommandService>().SaveGlobalDefines(new SaveGlobalDefinesRequest
                {
                    GlobalDefineList = new GlobalDefineListDto
                    {
                        GlobalDefineListId = defines.GlobalDefinesListId, Version = defines.Version,
                        GlobalDefines = { new GlobalDefineDto { Id = Guid.NewGuid(), Name = "LAB", Value = 10m, SortOrder = 1,
                            SpreadsheetId = IoC.Container.Resolve<IProjectAttachmentsProvider>().Spreadsheets.Single().Id, SpreadsheetNamedReference = "Labour" } }
                    }
                });
                locks.Release(listLock);
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(SpreadsheetsViewModel)));
            // The request opens the screen on the active workspace tab, and its child view model
            // is the spreadsheets screen.
            var pane = ((SpreadsheetsViewModel)client.Shell.ActiveItem.ActiveItem.ChildViewModel).SpreadsheetsPropertiesViewModel;
            // As the Properties pane shows the screen's properties.
            pane.DisplayPropertiesPane();
            // Only LAB is linked to the spreadsheet, so exactly one link item is expected once the
            // pane has loaded.
            Assert.True(SpinWait.SpinUntil(() => pane.LinkItems.Count == 1, 30000));

            // As the pane grid's SelectedItems binding fills it.
            pane.SelectedLinkItems.Add(pane.LinkItems[0]);
            // Waits until Sync can execute with LAB's row selected, since the pane may still be
            // loading.
            Assert.True(SpinWait.SpinUntil(() => pane.SyncCommand.CanExecute(null), 30000));
            pane.SyncCommand.Execute(null);

            // The server's list holds only LAB, and its value has moved from 10 to the cell's 12.
            Assert.Equal(12m, IoC.Container.Resolve<IGlobalDefineQueryService>().GetGlobalDefines(new GetGlobalDefinesRequest()).GlobalDefineList.GlobalDefines.Single().Value);
        }

        /// <summary>
        /// The managed defines' "view spreadsheets" request reaches the open spreadsheets screen,
        /// which then shows only the spreadsheets the request names.
        /// </summary>
        [Fact]
        public void OpenSpreadsheetsScreenShowsOnlyTheRequestedSpreadsheets()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var spreadsheets = new[] { Spreadsheet("Rates"), Spreadsheet("Plant"), Spreadsheet("Labour") };
            // Only the Spreadsheets getter answers, with the three models; any other member of the
            // provider returns null.
            var provider = Proxy<IProjectAttachmentsProvider>(i => i.Method.Name == "get_Spreadsheets" ? spreadsheets : null);
            var screen = new SpreadsheetsViewModel(broker, null, provider);
            broker.Subscribe(screen);
            screen.PopulateData();
            // PopulateData lists the spreadsheets sorted by name (Labour, Plant, Rates), not in
            // the provider's order Rates, Plant, Labour.
            Assert.Equal(new[] { "Labour", "Plant", "Rates" }, screen.Items.Select(i => i.SpreadsheetName));

            // The request names only the first spreadsheet, Rates, by its id.
            var handled = broker.PublishClientRequest(new ViewSpreadsheetsClientRequest(spreadsheets[0].Id), false);

            Assert.True(handled);
            Assert.Equal(new[] { "Rates" }, screen.Items.Select(i => i.SpreadsheetName));
            // Keeps the subscribed screen from being collected before the test ends.
            GC.KeepAlive(screen);
        }

        /// <summary>
        /// The add-matrix-item action asks the matrix detail screen of its scope for the matrix,
        /// its items (by place in the matrix) and its attributes.
        /// </summary>
        [Fact]
        public void MatrixDetailAnswersTheAddItemActionsRequestFromTheMatrixProvider()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var matrixId = Guid.NewGuid();
            var dto = new MatrixWithItemsDto { Id = matrixId, Name = "Walls" };
            // The first item added is at vertical 2 and the second at 1, so the expected 1 then 2
            // shows that the request's items are ordered by place.
            dto.Items.Add(new MatrixItemDto(matrixId, 2, 1) { Id = Guid.NewGuid() });
            dto.Items.Add(new MatrixItemDto(matrixId, 1, 3) { Id = Guid.NewGuid() });
            dto.Attributes.Add(new MatrixAttributeMetadataDto { Id = Guid.NewGuid(), MatrixId = matrixId, Name = "Height", AttributeType = MatrixAttributeType.Input });
            var matrix = new MatrixDataModel(dto);
            var provider = Proxy<IMatrixProvider>(i =>
            {
                // The fake answers only TryGetMatrix for this matrix's id; any other call or id
                // returns false, so no matrix is found.
                if (i.Method.Name != "TryGetMatrix" || !(i.Arguments[0] is Guid id) || id != matrixId)
                {
                    return false;
                }

                // Setting the second argument fills the out parameter with the matrix when the
                // call returns.
                i.Arguments[1] = matrix;
                return true;
            });
            var screen = new MatrixDetailViewModel(broker, null, provider, matrixId);
            broker.Subscribe(screen);
            screen.PopulateData();

            // The request carries the screen's lock scope, which picks out this screen as the one
            // to answer it.
            var request = new MatrixDetailClientRequest(screen.LockScope);
            broker.PublishClientRequest(request);

            // The screen fills the request in place: the id and name come from the matrix, and
            // Height is its single attribute.
            Assert.Equal(matrixId, request.MatrixId);
            Assert.Equal("Walls", request.MatrixName);
            Assert.Equal(new[] { 1, 2 }, request.Items.Select(i => i.Vertical));
            Assert.Equal("Height", Assert.Single(request.Attributes).Name);
            GC.KeepAlive(screen);
        }
    }
}
