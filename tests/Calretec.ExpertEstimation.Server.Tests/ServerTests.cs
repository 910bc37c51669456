/*
 * Runs the server as a separate process and drives it end to end over net.tcp WCF. Each server
 * test starts the process in script mode, waits for its ready prompt, and then reaches its
 * services through Call. Call builds a fresh channel factory for every request and aborts it
 * afterwards. The tests check that a created project outlives a restart, that the current-project
 * header picks which project a query answers, and that a duplex subscriber receives pushed
 * base-quantity updates. A further test needs no server: it checks that a certificate installed in
 * the current user's store is found by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Threading;
using Calretec.ExpertEstimation.InstallActions.Utils;
using System.ServiceModel.Channels;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Resource;
using Xunit;
using Message = Calretec.ExpertEstimation.WebServices.Messages.Message;

namespace Calretec.ExpertEstimation.Server.Tests
{
    /// <summary>
    /// xunit runs the tests of one collection one after another, so no two tests here start a
    /// server on the same port at once.
    /// </summary>
    [Collection("Server ports")]
    public class ServerTests
    {
        private const string BaseAddress = "net.tcp://localhost:5001/";

        /// <summary>
        /// Opens a one-off channel to the named endpoint, runs call on it and returns its result.
        /// When currentProject is given, the project id goes as a header on the messages sent
        /// inside the scope.
        /// </summary>
        internal static TResponse Call<TService, TResponse>(string name, Func<TService, TResponse> call, Guid? currentProject = null)
        {
            ClientProtobufInit.Init();
            // The attribute is looked up on the contract type itself. A contract that carries it
            // gets streamed transfer and any other gets buffered, so the binding matches how the
            // service sends its responses.
            var streamed = typeof(TService).GetCustomAttributes(typeof(Calretec.ExpertEstimation.Attributes.StreamedResponseDataAttribute), false).Any();
            var binding = BindingFactory.Create(streamed ? TransferMode.Streamed : TransferMode.Buffered);
            // Bounds each send to 30 seconds, so a server that hangs fails the test instead of
            // blocking it.
            binding.SendTimeout = TimeSpan.FromSeconds(30);
            var factory = new ChannelFactory<TService>(binding, new EndpointAddress(BaseAddress + name));
            // Applied before CreateChannel so the channel is built from the endpoint as changed
            // here.
            ProtoOperationFormatting.Apply(factory.Endpoint);
            try
            {
                var channel = factory.CreateChannel();
                // The cast is needed because the channel is typed as TService. The scope makes
                // OperationContext.Current belong to this channel until it is disposed, which
                // happens before finally aborts the factory.
                using (new OperationContextScope((IContextChannel)channel))
                {
                    // The open project goes in the context header, as the client's inspector sends it.
                    if (currentProject.HasValue)
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(Headers.CurrentProject, Headers.Namespace, currentProject));
                    // The result is returned from inside the scope, so the header is attached for
                    // the whole call.
                    return call(channel);
                }
            }
            finally
            {
                // Abort tears the factory and its channel down at once, both after success and
                // after an exception. Unlike Close, it does not throw on a faulted channel, so it
                // cannot hide the test's own exception.
                factory.Abort();
            }
        }

        [Fact]
        public void A_project_created_through_WCF_is_found_again_after_a_restart()
        {
            // The using declaration disposes the process at the end of the test, even when an
            // assertion throws.
            using var server = new ServerProcess();
            server.Start("--script");
            // WaitForOutput reports whether the prompt appeared; the server's output is the
            // failure message, so its log shows when the start fails.
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);

            var created = Call<IProjectManagementCommandService, CreateNewProjectResponse>("ProjectManagementCommand",
                s => s.CreateNewProject(new CreateNewProjectRequest
                {
                    // Guid.Empty (the default folder id) is the root folder.
                    ProjectDto = new CreateProjectDto { ProjectName = "Bridge" }
                }));
            // A non-empty ProjectId marks success. On failure the message lists the server's error
            // messages and then its output.
            Assert.True(created.ProjectId != Guid.Empty, string.Join(", ", created.ErrorMessages.Select(m => m.ErrorMessage)) + server.Output);
            // The first run must end with 0 before the same process object is started again
            // against the data it stored.
            Assert.Equal(0, server.Stop());

            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            // The root records stored at the first start are found, not added again.
            Assert.DoesNotContain("KeyDuplicate", server.Output);
            var projects = Call<IProjectManagementQueryService, GetProjectsResponse>("ProjectManagementQuery",
                s => s.GetProjects(new GetProjectsRequest()));
            // The project must match by both id and name, so a different project that happens to
            // be called Bridge does not pass.
            Assert.Contains(projects.ProjectMetadata, p => p.Id == created.ProjectId && p.Name == "Bridge");
        }

        [Fact]
        public void The_certificate_the_install_actions_put_in_the_store_is_found_by_the_server()
        {
            // A fresh random name per run, in the N format of 32 hex digits without hyphens, so
            // the lookup finds only the certificate made here.
            var name = "ee-test-" + Guid.NewGuid().ToString("N");
            // A self-signed certificate with localhost as its only DNS name.
            var certificate = CertificateGenerator.CreateSelfSignedCertificate(name, new[] { "localhost" });
            CertificateGenerator.InstallCertificateInWindowsStore(StoreLocation.CurrentUser, certificate);
            try
            {
                // The certificate is installed with the install-actions helper but looked up with
                // the infrastructure helper; the test checks that both agree on the store and the
                // name.
                Assert.True(Infrastructure.X509CertificateUtils.Exists(StoreLocation.CurrentUser, name));
            }
            finally
            {
                // Removed in finally, so a failing assertion leaves nothing behind in the user's
                // store.
                CertificateGenerator.UnInstallCertificateInWindowsStore(StoreLocation.CurrentUser, certificate);
            }
        }

        [Fact]
        public void Schedule_queries_for_two_projects_in_a_row_each_answer_their_own_project()
        {
            using var server = new ServerProcess();
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            // ToArray forces the lazy Select, so both projects exist before any schedule is
            // queried.
            var projectIds = new[] { "Harbour Road", "Quarry Lane" }.Select(name => Call<IProjectManagementCommandService, CreateNewProjectResponse>("ProjectManagementCommand",
                s => s.CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = name } })).ProjectId).ToArray();

            // The order first, second, first checks that the header picks the project, not
            // whichever project was asked for last.
            foreach (var projectId in new[] { projectIds[0], projectIds[1], projectIds[0] })
            {
                // The request carries no project of its own; only the header added from projectId
                // tells the server which project to answer for.
                var schedule = Call<IDirectCostScheduleQueryService, GetDirectCostScheduleResponse>("DirectCostScheduleQuery",
                    s => s.GetDirectCostSchedule(new GetDirectCostScheduleRequest()), projectId);
                // The schedule aggregate carries the id of its project, so it must equal the id
                // that was sent.
                Assert.Equal(projectId, schedule.DirectCostScheduleAggregate.Id);
            }
        }

        /// <summary>
        /// The client end of the message subscription: keeps the messages the server pushes.
        /// </summary>
        [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
        private sealed class Subscriber : IMessageSubscriber
        {
            /// <summary>
            /// Both the callback and the test lock on this list. With ConcurrencyMode.Multiple,
            /// callbacks can run on other threads at the same time as the test reads the list.
            /// </summary>
            public readonly List<Message> Messages = new List<Message>();
            /// <summary>
            /// Set by the first batch that holds a base-quantity update; the test waits on it.
            /// </summary>
            public readonly ManualResetEventSlim QuantitiesReceived = new ManualResetEventSlim();

            /// <summary>
            /// The batch is added to the list before the event is set, so once the waiting test
            /// wakes the message is already in the list.
            /// </summary>
            public void ReceiveMessage(ReceiveMessageRequest request)
            {
                lock (Messages) Messages.AddRange(request.Messages);
                if (request.Messages.OfType<GroupResourceBaseQuanityUpdatedMessage>().Any())
                    QuantitiesReceived.Set();
            }

            /// <summary>
            /// Pings are ignored; the empty method exists only to meet the interface.
            /// </summary>
            public void ReceivePingMessage(PingMessageRequest request)
            {
            }
        }

        /// <summary>
        /// A client subscribed to a project gets a group resource's new base quantity, changed from
        /// the resource schedule, as its base quantity, and no base rate for it.
        /// </summary>
        [Fact]
        public void A_group_resources_new_base_quantity_reaches_the_projects_clients_as_its_base_quantity()
        {
            using var server = new ServerProcess();
            server.Start("--script");
            Assert.True(server.WaitForOutput("Press Q to exit"), server.Output);
            var projectId = Call<IProjectManagementCommandService, CreateNewProjectResponse>("ProjectManagementCommand",
                s => s.CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Wharf" } })).ProjectId;
            var subscriber = new Subscriber();
            // The InstanceContext wraps the subscriber, so messages the server pushes on this
            // session arrive at its methods.
            var factory = new DuplexChannelFactory<IMessageSubscriptionService>(new InstanceContext(subscriber), BindingFactory.Create(TransferMode.Buffered),
                new EndpointAddress(BaseAddress + "MessageSubscription"));
            ProtoOperationFormatting.Apply(factory.Endpoint);
            var subscription = ProtoOperationFormatting.CreateChannel(factory);
            try
            {
                // The ClientId from registration is what the subscription request needs.
                var clientId = subscription.RegisterClient(new RegisterClientRequest { UserName = "estimator" }).RegistrationResult.ClientId;
                // Subscribed before the resource is added and changed, so the update's message is
                // pushed to this client.
                subscription.SubscribeForProjectMessages(new SubscribeForProjectMessagesRequest { ClientId = clientId, ProjectId = projectId });
                // Adds a Group resource with base quantity 1 to the project named in the header
                // and keeps its id.
                var groupId = Call<IResourceCommandService, AddResourceWithDtoResponse>("ResourceCommand", s => s.AddResourceWithDto(new AddResourceWithDtoRequest
                {
                    NewResource = new ResourceDto { Name = "CREW", ResourceType = ResourceType.Group, Unit = "day", BaseQuantity = 1m }
                }), projectId).NewResource.Id;

                // Fields names the field being changed, here the base quantity from 1 to 4; the
                // group id alone picks the resource.
                Call<IResourceCommandService, UpdateResponse>("ResourceCommand", s => s.Update(new UpdateRequest
                {
                    Requests = { new UpdateResourceRequest { Id = groupId, Fields = ResourceFields.BaseQuantity, BaseQuantity = 4m } }
                }), projectId);

                // Waits up to 30 seconds for the update; on a timeout the server's output becomes
                // the failure message.
                Assert.True(subscriber.QuantitiesReceived.Wait(TimeSpan.FromSeconds(30)), server.Output);
                // Taken because a late callback could still add to the list while the assertions
                // read it.
                lock (subscriber.Messages)
                {
                    // Single demands exactly one base-quantity message across all batches, and it
                    // must map the group's id to 4.
                    Assert.Equal(4m, subscriber.Messages.OfType<GroupResourceBaseQuanityUpdatedMessage>().Single().UpdatedBaseQuantitiesById[groupId]);
                    // A base-rate message may arrive, but none of them may carry the group's id.
                    Assert.DoesNotContain(subscriber.Messages.OfType<BaseResourceBaseRateUpdatedMessage>(), m => m.UpdatedResourceRatesById.ContainsKey(groupId));
                }
            }
            finally
            {
                // Mono's WCF cannot close a duplex session channel: it is aborted.
                ((IClientChannel)subscription).Abort();
                // The factory is aborted after the channel it created.
                factory.Abort();
            }
        }
    }
}
