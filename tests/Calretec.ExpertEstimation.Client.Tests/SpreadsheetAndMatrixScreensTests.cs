using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Enums;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class SpreadsheetAndMatrixScreensTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        private static SpreadsheetDataModel Spreadsheet(string name) =>
            new SpreadsheetDataModel(new ProjectAttachmentDataModel(new ProjectAttachmentDto { Id = Guid.NewGuid(), AttachmentId = Guid.NewGuid(), Name = name }));

        /// <summary>
        /// The managed defines' "view spreadsheets" request reaches the open spreadsheets screen,
        /// which then shows only the spreadsheets the request names.
        /// </summary>
        [Fact]
        public void OpenSpreadsheetsScreenShowsOnlyTheRequestedSpreadsheets()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var spreadsheets = new[] { Spreadsheet("Rates"), Spreadsheet("Plant"), Spreadsheet("Labour") };
            var provider = Proxy<IProjectAttachmentsProvider>(i => i.Method.Name == "get_Spreadsheets" ? spreadsheets : null);
            var screen = new SpreadsheetsViewModel(broker, null, provider);
            broker.Subscribe(screen);
            screen.PopulateData();
            Assert.Equal(new[] { "Labour", "Plant", "Rates" }, screen.Items.Select(i => i.SpreadsheetName));

            var handled = broker.PublishClientRequest(new ViewSpreadsheetsClientRequest(spreadsheets[0].Id), false);

            Assert.True(handled);
            Assert.Equal(new[] { "Rates" }, screen.Items.Select(i => i.SpreadsheetName));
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
            dto.Items.Add(new MatrixItemDto(matrixId, 2, 1) { Id = Guid.NewGuid() });
            dto.Items.Add(new MatrixItemDto(matrixId, 1, 3) { Id = Guid.NewGuid() });
            dto.Attributes.Add(new MatrixAttributeMetadataDto { Id = Guid.NewGuid(), MatrixId = matrixId, Name = "Height", AttributeType = MatrixAttributeType.Input });
            var matrix = new MatrixDataModel(dto);
            var provider = Proxy<IMatrixProvider>(i =>
            {
                if (i.Method.Name != "TryGetMatrix" || !(i.Arguments[0] is Guid id) || id != matrixId)
                {
                    return false;
                }

                i.Arguments[1] = matrix;
                return true;
            });
            var screen = new MatrixDetailViewModel(broker, null, provider, matrixId);
            broker.Subscribe(screen);
            screen.PopulateData();

            var request = new MatrixDetailClientRequest(screen.LockScope);
            broker.PublishClientRequest(request);

            Assert.Equal(matrixId, request.MatrixId);
            Assert.Equal("Walls", request.MatrixName);
            Assert.Equal(new[] { 1, 2 }, request.Items.Select(i => i.Vertical));
            Assert.Equal("Height", Assert.Single(request.Attributes).Name);
            GC.KeepAlive(screen);
        }
    }
}
