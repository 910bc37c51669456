/*
 * Tests the client's carbon profile provider with both of its service dependencies replaced by
 * Castle DynamicProxy interface proxies that give back one canned object for every call. Load
 * reads the canned CarbonProfileResponse. A server CarbonFactorsUpdatedMessage published through
 * the broker reaches the provider, and the test expects a CarbonFactorsUpdatedClientMessage to
 * follow, which a capturing handler records. The first test covers the loaded rows and that
 * notice; the second covers a response carrying error messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonFactors;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.CarbonFactors;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
    /// <summary>
    /// The client's carbon profile cache: what it loads from the carbon profile query service and
    /// how the server's factor list notices change it.
    /// </summary>
    public class CarbonProfilesProviderTests
    {
        /// <summary>
        /// A single generator shared by all tests, used for every proxy this class creates.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own broker with
        /// no interceptors.
        /// </summary>
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);
        /// <summary>
        /// The id the current-project proxy returns; the server message below is published for the
        /// same id.
        /// </summary>
        private readonly Guid _projectId = Guid.NewGuid();

        [Fact]
        public void ProfilesGetARowPerFactorAndAFactorListNoticeReplacesTheFactors()
        {
            // Two factors, but the Concrete profile has a value (300) only for Embodied.
            var embodied = new CarbonFactorDto(Guid.NewGuid(), "Embodied", null, "kgCO2e", "A1-A3");
            var transport = new CarbonFactorDto(Guid.NewGuid(), "Transport", null, "kgCO2e", "A4");
            var concrete = new CarbonProfileDto(Guid.NewGuid(), "Concrete", null, "m3", null, null,
                new[] { new CarbonProfileFactorValueDto(embodied.Id, 300m) });
            var provider = Provider(new CarbonProfileResponse
            {
                Profiles = new[] { concrete },
                Factors = new[] { embodied, transport },
                FactorIdByGrouping = new Dictionary<string, Guid> { { "A1-A3", Guid.NewGuid() } }
            });
            // Subscribed before anything is published, so the notice cannot arrive before a
            // handler exists.
            var updated = new Handler<CarbonFactorsUpdatedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(updated);

            // Loads synchronously, with no cancellation.
            provider.Load(CancellationToken.None);

            Assert.True(provider.IsLoaded);
            Assert.True(provider.TryGetProfile(concrete.Id, out var profile));
            Assert.Equal(300m, profile.Factors[embodied.Id].Value);
            // Transport gets a row too, with a null value, because every factor gets a row even
            // when the profile has no value for it.
            Assert.Null(profile.Factors[transport.Id].Value);
            // The check ignores case: "CONCRETE" is taken for any other profile, but the profile
            // itself may keep "Concrete".
            Assert.False(provider.IsNameAvailable(Guid.NewGuid(), "CONCRETE"));
            Assert.True(provider.IsNameAvailable(concrete.Id, "Concrete"));

            // Same id as Embodied with a new name; Transport is left out of the new list, so it
            // counts as removed.
            var renamed = new CarbonFactorDto(embodied.Id, "Embodied carbon", null, "kgCO2e", "A1-A3");
            // The grouping maps "A1-A3" to a new id, which is expected to set
            // FactorGroupingsChanged.
            _broker.PublishServerMessage(new CarbonFactorsUpdatedMessage(_projectId, new[] { renamed },
                new Dictionary<string, Guid> { { "A1-A3", Guid.NewGuid() } }));

            // Delivery is awaited rather than assumed synchronous, for up to 10 seconds.
            Assert.True(updated.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { transport.Id }, updated.Message.Removed.Select(f => f.Id));
            Assert.Equal(new[] { "Embodied carbon" }, updated.Message.Updated.Select(f => f.Name));
            Assert.True(updated.Message.FactorGroupingsChanged);
            // The profile fetched before the notice is changed in place: its Transport row is
            // gone.
            Assert.Equal(new[] { embodied.Id }, profile.Factors.Keys);
            // The remaining row refers to the same factor object the provider returns for that id.
            Assert.Same(provider.GetFactorById(embodied.Id), profile.Factors[embodied.Id].CarbonFactorDataModel);
            // Keeps the handler reachable up to this point, while it is still subscribed and being
            // asserted on.
            GC.KeepAlive(updated);
        }

        [Fact]
        public void AFailedQueryLeavesTheProviderNotLoaded()
        {
            var failed = new CarbonProfileResponse();
            // A response whose only content is one error message.
            failed.ErrorMessages.Add(new Dtos.ResponseMessage(Guid.NewGuid(), "No carbon profiles"));
            var provider = Provider(failed);

            provider.Load(CancellationToken.None);

            Assert.False(provider.IsLoaded);
            // After a failed load, the provider also reports no profiles.
            Assert.False(provider.HasAtLeastOneProfile());
        }

        /// <summary>
        /// The query service proxy returns the response for every call, and the project proxy
        /// returns _projectId.
        /// </summary>
        private CarbonProfilesProvider Provider(CarbonProfileResponse response) =>
            new CarbonProfilesProvider(
                Generator.CreateInterfaceProxyWithoutTarget<ICarbonProfileQueryService>(new Answer(response)),
                Generator.CreateInterfaceProxyWithoutTarget<ICurrentProjectInformationProvider>(new Answer(_projectId)),
                _broker);

        /// <summary>
        /// Sets the return value without calling Proceed, since these proxies have no target to
        /// forward to.
        /// </summary>
        private sealed class Answer : IInterceptor
        {
            private readonly object _response;

            public Answer(object response) => _response = response;

            public void Intercept(IInvocation invocation) => invocation.ReturnValue = _response;
        }

        /// <summary>
        /// Keeps the last message and signals once one arrives, so a test can wait on Received.
        /// </summary>
        public sealed class Handler<T> : IHandle<T>
        {
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

            public T Message { get; private set; }

            public void Handle(T message)
            {
                Message = message;
                Received.Set();
            }
        }
    }
}
