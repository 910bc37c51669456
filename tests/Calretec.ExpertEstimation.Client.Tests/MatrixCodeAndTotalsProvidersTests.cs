/*
 * Tests four client providers, each built over Castle proxies of the server's query services,
 * which answer with canned responses chosen by return type. The matrix and code providers are
 * loaded, subscribed to the broker and then fed server messages; the tests wait for the client
 * messages they publish and read back their updated state. The calculated-values provider is
 * checked for the totals it derives from costs and margins, and also for answering a broker
 * request. The code flow provider is checked for the request it sends and for the order of the
 * results it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.Spread;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeFlow;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The matrix, code, calculated-values and code flow providers: what they read from the
    /// server's query services and how the server's messages keep them current.
    /// </summary>
    public class MatrixCodeAndTotalsProvidersTests
    {
        /// <summary>
        /// A single proxy generator is shared across the tests and builds every fake service.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);

        [Fact]
        public void MatrixItemsCarryTheirResultsAndFollowTheServersMessages()
        {
            var matrixId = Guid.NewGuid();
            // The item is created without results; its quantity and rate must come from the
            // results response.
            var wall = new MatrixItemDto(Guid.NewGuid(), matrixId, "Wall", 1, 1, 0m, null, null, Guid.Empty, new MatrixItemUseInProjectDto());
            var template = new MatrixCostEstimateTemplateDto { Id = Guid.NewGuid(), MatrixId = matrixId, Name = "Brick", Quantity = 1m };
            var matrix = new MatrixWithItemsDto { Id = matrixId, Name = "Walls", Items = { wall }, Templates = { template } };
            var results = new MatrixResultsDto();
            // Results are keyed by matrix name and then matched to items by Id: here Wall gets
            // quantity 3 and rate 42.
            results.ResultsByMatrixName["Walls"] = new MatrixCalculationResultDto { Results = { new MatrixItemCalculationResultDto { Id = wall.Id, Quantity = 3m, CalculatedRate = 42m } } };
            // Both responses sit behind one service; each operation gets the one that fits its
            // return type.
            var provider = new MatrixProvider(_broker, Service<IMatricesQueryService>(
                new GetAllMatricesWithItemsResponse { Items = { matrix } },
                new GetAllMatricesResultsResponse { Results = results }));
            var listChanged = new ProvidersTests.Handler<MatrixItemsListChangedClientMessage>();
            var calculated = new ProvidersTests.Handler<MatrixResultsCalculatedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(listChanged);
            _broker.Subscribe(calculated);

            provider.Load(CancellationToken.None);

            Assert.True(provider.TryGetMatrixItem(new MatrixItemIdentifier("Walls", "Wall"), out var item));
            // The 3 and 42 appear only in the results response, so they show that loading joined
            // results onto items.
            Assert.Equal((3m, 42m), (item.Quantity, item.EstimatedRate.Value));
            // "walls" differs from "Walls" only in case, and the test expects the lookup to fail.
            Assert.False(provider.TryGetMatrix(new MatrixItemIdentifier("walls", "Wall"), out _));

            var door = new MatrixItemDto(Guid.NewGuid(), matrixId, "Door", 2, 1, 0m, null, null, Guid.Empty, new MatrixItemUseInProjectDto());
            // A new item reaches the provider only through this message, keyed by matrix id.
            _broker.PublishServerMessage(new MatrixItemsAddedMessage(Guid.Empty) { ItemsByMatrixId = new Dictionary<Guid, List<MatrixItemDto>> { { matrixId, new List<MatrixItemDto> { door } } } });
            // The handler is waited on because the test does not assume the client message is
            // published before this returns.
            Assert.True(listChanged.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { door.Id }, listChanged.Message.AddedMatrixItemIdsByMatrixId[matrixId]);

            // Results arrive keyed by matrix name and item name.
            var changes = new Dictionary<string, MatrixItemCalculationResultsDto>
            {
                { "Walls", new MatrixItemCalculationResultsDto(new Dictionary<string, MatrixItemCalculationResultDto> { { "Door", new MatrixItemCalculationResultDto { Id = door.Id, Quantity = 1m, CalculatedRate = 7m } } }) }
            };
            _broker.PublishServerMessage(new MatrixResultsCalculatedMessage(Guid.Empty, changes));
            Assert.True(calculated.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { door.Id }, calculated.Message.UpdatedMatrixItemIdsByMatrixId[matrixId]);
            Assert.True(provider.TryGetMatrixItem(new MatrixItemIdentifier("Walls", "Door"), out var doorItem));
            // The rate of 7 comes from the name-keyed results for the item added by the earlier
            // message.
            Assert.Equal(7m, doorItem.EstimatedRate);

            var templatesUpdated = new ProvidersTests.Handler<MatrixCostEstimateTemplatesUpdatedClientMessage>();
            _broker.Subscribe(templatesUpdated);
            // The template keeps its Id but changes its name and quantity, so the check proves it
            // was replaced in place rather than added.
            _broker.PublishServerMessage(new MatrixCostEstimateTemplateChangedMessage(Guid.Empty)
            {
                MatrixId = matrixId,
                Updated = { new MatrixCostEstimateTemplateDto { Id = template.Id, MatrixId = matrixId, Name = "Block", Quantity = 2m } }
            });
            Assert.True(templatesUpdated.Received.Wait(TimeSpan.FromSeconds(10)));
            // Exactly one template id is expected in the client message, and it must belong to
            // this matrix.
            Assert.Equal((matrixId, template.Id), (templatesUpdated.Message.MatrixId, Assert.Single(templatesUpdated.Message.CostEstimateTemplateIds)));
            Assert.True(provider.TryGetMatrix(matrixId, out var walls));
            Assert.Equal(("Block", 2m), (walls.MatrixCostEstimateTemplates.Single().Name, walls.MatrixCostEstimateTemplates.Single().Quantity));
        }

        [Fact]
        public void ChangedCodesReloadTheirCodeSetFromTheServer()
        {
            var codeSetId = Guid.NewGuid();
            // Builds the set with a root code that has no name and gives new Ids to its standard
            // codes on every call.
            CodeSetDto CodeSet(params string[] codes) => new CodeSetDto
            {
                Id = codeSetId,
                Name = "Trades",
                RootCode = new CodeDto { Id = Guid.Empty, CodeSetId = codeSetId, CodeType = CodeType.Root },
                Items = codes.Select(c => new CodeDto { Id = Guid.NewGuid(), CodeSetId = codeSetId, Name = c, CodeType = CodeType.Standard }).ToList()
            };
            var requests = new List<object>();
            // The list of all sets holds only Concrete, while a single-set request gets Concrete
            // and Steel back, so seeing Steel proves the set was fetched again.
            var provider = new CodeProvider(_broker, Service<ICodeSetQueryService>(requests,
                new GetCodeSetsResponse { CodeSets = { CodeSet("Concrete") } },
                new GetCodeSetResponse { CodeSet = CodeSet("Concrete", "Steel") }));
            var updated = new ProvidersTests.Handler<CodeSetUpdatedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(updated);
            provider.Load(CancellationToken.None);

            Assert.True(provider.TryGetCodeSet(codeSetId, out var loaded));
            // The root code comes first among the set's codes.
            Assert.Equal(new[] { null, "Concrete" }, loaded.Items.Select(c => c.Name));

            _broker.PublishServerMessage(new CodesUpdatedMessage { CodeSetId = codeSetId });

            Assert.True(updated.Received.Wait(TimeSpan.FromSeconds(10)));
            // The update message has to lead to exactly one single-set request, for the changed
            // set's id.
            Assert.Equal(codeSetId, Assert.Single(requests.OfType<GetCodeSetRequest>()).CodeSetId);
            // Filtering out the null name drops the root code and leaves the reloaded standard
            // codes.
            Assert.Equal(new[] { "Concrete", "Steel" }, provider.GetAllCodes().Where(c => c.Name != null).Select(c => c.Name));

            var addedOrRemoved = new ProvidersTests.Handler<ClientInfrastructure.Events.Messages.CodeSetsAddedOrRemovedClientMessage>();
            _broker.Subscribe(addedOrRemoved);
            _broker.PublishServerMessage(new CodeSetsRemovedMessage { CodeSetIds = { codeSetId } });
            Assert.True(addedOrRemoved.Received.Wait(TimeSpan.FromSeconds(10)));
            // Removing the only set leaves none, which the message reports.
            Assert.False(addedOrRemoved.Message.HasCodeSets);
            Assert.Equal(new[] { codeSetId }, addedOrRemoved.Message.Removed);
        }

        [Fact]
        public void ProjectTotalsAreReadFromTheEstimatedCostsAndMargins()
        {
            // Labour has 100 of direct cost and 20 of overhead, both without sell rates; the
            // with-sell-rate totals are empty.
            var costs = new ProjectEstimatedCostsDto
            {
                ResourceTypeCosts =
                {
                    { ResourceType.Labour, new ResourceTypeEstimatedCosts { ResourceType = ResourceType.Labour, ResourceFolderDirectTotalsWithoutSellRates = new Dictionary<Guid, decimal?> { { Guid.NewGuid(), 100m } }, ResourceFolderDirectTotalsWithSellRates = new Dictionary<Guid, decimal?>(), ResourceFolderOverheadTotalsWithoutSellRates = new Dictionary<Guid, decimal?> { { Guid.NewGuid(), 20m } }, ResourceFolderOverheadTotalsWithSellRates = new Dictionary<Guid, decimal?>() } }
                }
            };
            var margins = new GetProjectMarginsResponse
            {
                MarginTotal = 15m,
                Margins = new MarginDto { PostmarginAdjustments = { new PostmarginAdjustmentDto { Amount = 5m }, new PostmarginAdjustmentDto { Amount = -2m } } }
            };
            // One project service proxy answers three different operations, each with the response
            // of its own return type.
            var provider = new CalculatedValuesProvider(
                Service<IProjectQueryService>(
                    new GetEstimatedCostsResponse { EstimatedCosts = new EstimatedCostsDto { ProjectEstimatedCosts = costs, ProvisionalSumsTotal = 8m } },
                    margins,
                    new GetProjectTotalResponse { ProjectTotal = 141m }),
                Service<ISpreadAnalysisQueryService>(new GetSpreadResultsResponse { SpreadResults = new SpreadingResultsDto { SummaryResults = new DirectCostScheduleSummaryDto { HasSpreadCalculationBeenPerformed = true } } }));

            provider.Load(CancellationToken.None);

            Assert.Equal(100m, provider.DirectCosts.Totals[ResourceType.Labour]);
            Assert.Equal(20m, provider.OverheadCosts.Total);
            // Margin 15, adjustments 3, provisional sums 8 and project total 141 each come from a
            // different response.
            Assert.Equal((15m, 3m, 8m, 141m), (provider.TotalMargin, provider.TotalPostmarginAdjustments, provider.TotalProvisionalSums, provider.ProjectTotal));
            Assert.True(provider.HasSpreadBeenPerformed);

            // The resources report asks for the project total through the broker.
            var totalRequest = new ClientInfrastructure.Events.Requests.Resources.GetProjectTotalRequest();
            // Subscribed only after Load, so the request is answered from the values already
            // loaded.
            _broker.Subscribe(provider);
            _broker.PublishClientRequest(totalRequest);
            // Checked right after publishing without waiting, so the request is expected to be
            // filled before PublishClientRequest returns.
            Assert.Equal(141m, totalRequest.ProjectTotal);
        }

        [Fact]
        public void CodeFlowIsAskedForTheConfiguredCodeSet()
        {
            var codeSetId = Guid.NewGuid();
            var requests = new List<object>();
            // The later period is returned first, so only sorting can give the expected order.
            var later = new CodeFlowCodeResultDto { PeriodEndDate = new DateTime(2024, 2, 1), Income = 2m };
            var earlier = new CodeFlowCodeResultDto { PeriodEndDate = new DateTime(2024, 1, 1), Income = 1m };
            var provider = new CodeFlowProvider(Service<ICodeFlowAnalysisCommandService>(requests,
                new GetCodeFlowResponse { CodeFlowDto = new CodeFlowDto { Results = { later, earlier } } }));

            var codeFlow = provider.GetCodeFlow(new Configuration { CodeSetId = codeSetId });

            // The code set id in the request must come from the configuration given to
            // GetCodeFlow.
            Assert.Equal(codeSetId, Assert.Single(requests.OfType<GetCodeFlowRequest>()).ConfigurationDto.CodeSetId);
            // Daily results are ordered by date, as the period builder reads them.
            Assert.Equal(new[] { 1m, 2m }, codeFlow.Results.Select(r => r.Income));
        }

        /// <summary>
        /// Supplies only the code set id, which is all the code flow request is checked for.
        /// </summary>
        private sealed class Configuration : ICodeFlowConfigurationDataModel
        {
            public Guid? CodeSetId { get; set; }
        }

        /// <summary>
        /// A service whose operations answer with the given response of their return type.
        /// </summary>
        private static T Service<T>(params object[] responses) where T : class => Service<T>(new List<object>(), responses);

        /// <summary>
        /// The requests list belongs to the caller, so the test can read the arguments after the
        /// provider has run.
        /// </summary>
        private static T Service<T>(List<object> requests, params object[] responses) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answer(requests, responses));

        /// <summary>
        /// Each call's arguments are recorded and its return value is the first response that fits
        /// the method's return type.
        /// </summary>
        private sealed class Answer : IInterceptor
        {
            private readonly List<object> _requests;
            private readonly object[] _responses;

            public Answer(List<object> requests, object[] responses)
            {
                _requests = requests;
                _responses = responses;
            }

            public void Intercept(IInvocation invocation)
            {
                // Every argument of every call is appended in call order, whatever the operation.
                _requests.AddRange(invocation.Arguments);
                // If two responses fit the same return type, the first one always wins; if none
                // fits, FirstOrDefault yields null.
                invocation.ReturnValue = _responses.FirstOrDefault(r => invocation.Method.ReturnType.IsInstanceOfType(r));
            }
        }
    }
}
