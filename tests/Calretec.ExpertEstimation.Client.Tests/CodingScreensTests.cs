/*
 * Builds the code detail screen and its refresh action by hand on one broker, with target-less
 * proxies as the server's services. The code provider loads one code set from a query proxy. The
 * command proxy records the calculation request that the refresh sends, so the test can check
 * which code sets the server was asked to recalculate.
 */
using System;
using System.Linq;
using System.Threading;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class CodingScreensTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// The code detail screen shows the codes of its code set from the code provider, and its
        /// refresh action recalculates that code set on the server.
        /// </summary>
        [Fact]
        public void CodeDetailShowsItsCodeSetAndItsRefreshRecalculatesIt()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var codeSetId = Guid.NewGuid();
            // A code set with its root code and one standard code named "Concrete".
            var codeSet = new CodeSetDto
            {
                Id = codeSetId,
                Name = "Trades",
                RootCode = new CodeDto { Id = Guid.Empty, CodeSetId = codeSetId, CodeType = CodeType.Root },
                Items = { new CodeDto { Id = Guid.NewGuid(), CodeSetId = codeSetId, Name = "Concrete", CodeType = CodeType.Standard } }
            };
            // The query proxy gives the same response to every call: a response holding the one
            // code set.
            var codeProvider = new CodeProvider(broker, Generator.CreateInterfaceProxyWithoutTarget<ICodeSetQueryService>(
                new Answers(i => new GetCodeSetsResponse { CodeSets = { codeSet } })));
            // Loaded before the screen is built, so PopulateData finds the code set already held.
            codeProvider.Load(CancellationToken.None);
            InvokeCalculationRequest calculation = null;
            // Keeps the first argument of whichever call comes in and returns null.
            var projectCommands = Generator.CreateInterfaceProxyWithoutTarget<IProjectCommandService>(
                new Answers(i => { calculation = i.Arguments[0] as InvokeCalculationRequest; return null; }));
            var screen = new CodeDetailViewModel(broker, null, codeProvider, codeSetId);
            var refresh = new RefreshCodesAction(broker, projectCommands, null, null);
            // The action and the screen share the screen's lock scope.
            refresh.SetLockScope(screen.LockScope);
            broker.Subscribe(screen);

            screen.PopulateData();
            refresh.OnExecute();

            // The root code has no name, so it shows as null ahead of "Concrete".
            Assert.Equal(new[] { null, "Concrete" }, screen.Items.Select(c => c.Name));
            // The display name is the code set name followed by " - Codes".
            Assert.Equal("Trades - Codes", screen.DisplayName);
            Assert.Equal(new[] { codeSetId }, calculation.IdsToCalculate);
            // Keeps the screen reachable until the asserts have run.
            GC.KeepAlive(screen);
        }
    }
}
