/*
 * Unit tests of ResourceProvider, built on a real ClientEventBroker with Castle DynamicProxy fakes
 * of the resource query and command services, the calculation template service and the current
 * project. For each call, the Answer interceptor returns the first supplied response that fits the
 * method's return type and appends the method's name to _calls. This lets tests check both what
 * the provider caches and the order of its server operations. One test follows server messages
 * through the broker into the cache and the ResourcesChangedClientMessage it publishes; the others
 * cover the order of paste calls and the exception raised on a server error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The client's resource cache: what it loads from the resource query service, how the
    /// server's resource messages keep it current, and how pastes reach the command services.
    /// </summary>
    public class ResourceProviderTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);
        /// <summary>
        /// The current-project fake returns this id from any member whose return type accepts a
        /// Guid.
        /// </summary>
        private readonly Guid _projectId = Guid.NewGuid();
        /// <summary>
        /// Data from this project is expected to be treated as linked rather than local.
        /// </summary>
        private readonly Guid _linkedProjectId = Guid.NewGuid();
        /// <summary>
        /// Names of the operations called on the three service fakes, in call order.
        /// </summary>
        private readonly List<string> _calls = new List<string>();

        [Fact]
        public void LoadSeparatesLinkedDataAndServerMessagesKeepTheCacheCurrent()
        {
            // Folder tree Material > Concrete in the current project, with Cement in Concrete;
            // Crew belongs to the linked project, in a folder outside this tree.
            var material = Folder("Material", Guid.Empty, _projectId);
            var concrete = Folder("Concrete", material.Id, _projectId);
            var cement = Resource("Cement", concrete.Id, _projectId);
            var crew = Resource("Crew", Guid.NewGuid(), _linkedProjectId);
            // Each response answers the query whose return type it matches; the linked-project
            // title response is empty.
            var provider = Provider(
                new GetResourceScheduleResponse { ResourceSchedule = new ResourceScheduleDto { Resources = { cement } } },
                new GetResourceLookupsFromLinkedProjectsResponse { Resources = { crew } },
                new GetFoldersResponse { Folders = { material, concrete, Folder("Labour", Guid.Empty, _linkedProjectId) } },
                new GetOtherTitleForLinkedProjectsResponse());
            var changed = new ProvidersTests.Handler<ResourcesChangedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(changed);

            provider.Load(CancellationToken.None);

            // Only Cement is local; Crew is cached but flagged as linked, and the linked project's
            // Labour folder is left out of the two local folders.
            Assert.Equal(new[] { "Cement" }, provider.GetLocalResources().Select(r => r.Name));
            Assert.True(provider.GetModelById(crew.Id).IsLinkedResource);
            // The path joins folder names from the root down with backslashes.
            Assert.Equal(@"Material\Concrete", provider.GetModelById(cement.Id).FolderPath);
            Assert.Equal(2, provider.GetLocalCategoryFolders().Length);
            // Material, whose parent is Guid.Empty, is the base folder.
            Assert.True(provider.GetLocalCategoryFolders().Single(f => f.Id == material.Id).IsBaseFolder);
            // The reports ask for the same through the broker.
            var request = new GetResourcesRequest(allowCachedResources: true);
            // PublishClientRequest must return true, and the provider's answer must hold the same
            // local resource and both local folders.
            Assert.True(_broker.PublishClientRequest(request));
            Assert.Equal(new[] { cement.Id }, request.Resources.Select(r => r.Id));
            Assert.Equal(2, request.Folders.Length);

            var sand = Resource("Sand", material.Id, _projectId);
            // Sand is created, nothing is updated and Cement is removed, each dictionary keyed by
            // resource id; the provider is expected to apply these changes and publish the ids.
            _broker.PublishServerMessage(new ResourcesUpdatedMessage(_projectId,
                new Dictionary<Guid, ResourceDto> { { sand.Id, sand } },
                new Dictionary<Guid, ResourceDto>(),
                new Dictionary<Guid, ResourceDto> { { cement.Id, cement } }));

            Assert.True(changed.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { sand.Id }, changed.Message.CreatedResourceIds);
            Assert.Equal(new[] { cement.Id }, changed.Message.RemovedResourceIds);
            Assert.Equal(new[] { "Sand" }, provider.GetLocalResources().Select(r => r.Name));
            // Sand sits directly in Material, so its path has a single part.
            Assert.Equal("Material", provider.GetModelById(sand.Id).FolderPath);
            // Keeps the handler from being collected before the test ends.
            GC.KeepAlive(changed);
        }

        [Fact]
        public void PasteSendsTheTemplatesBeforeTheResourcesAndCachesWhatWasInserted()
        {
            var sand = Resource("Sand", Guid.NewGuid(), _projectId);
            // The server reports the resource inserted under the name Sand.
            var pasted = new ResourcePasteResponse { InsertedResources = { { "Sand", sand } } };
            var provider = Provider(new PasteTemplatesResponse(), pasted);

            // One resource and one calculation template to paste, with no global defines or
            // take-off sets.
            var response = provider.PasteResources(
                new[] { new ResourcePasteRequestDto() },
                new GlobalDefinePasteRequestDto[0],
                new TakeOffSetPasteRequest[0],
                new[] { new ResourceTemplatePasteRequest { OriginalName = "Labour rate" } },
                new CodeSetsPasteContext());

            Assert.Same(pasted, response);
            // Templates must be pasted before resources; because the list must match exactly, no
            // other call may have been made to the service fakes.
            Assert.Equal(new[] { nameof(IResourceCalculationTemplateCommandService.PasteTemplates), nameof(IResourceCommandService.Paste) }, _calls);
            // The inserted resource is expected in the cache straight from the paste response.
            Assert.NotNull(provider.GetModelById(sand.Id));
        }

        [Fact]
        public void AServerErrorOnAddIsRaisedAsTheExceptionTheCallersCatch()
        {
            // A response carrying an error message instead of a new resource.
            var refused = new AddResourceWithDtoResponse { ErrorMessages = { new ResponseMessage(Guid.NewGuid(), "Name already used") } };
            var provider = Provider(refused);

            // The error message is expected to become an ExpertEstimationException whose message
            // contains the server's text.
            var error = Assert.Throws<ExpertEstimationException>(() => provider.AddResourceWithDto(Resource("Sand", Guid.NewGuid(), _projectId)));

            Assert.Contains("Name already used", error.Message);
            // Nothing is cached after the refused add.
            Assert.True(provider.NoResourcesExist);
        }

        /// <summary>
        /// One Answer is shared by the three service fakes, so their calls land in _calls in order;
        /// the current-project fake has its own Answer and a separate list, so its calls stay out
        /// of _calls.
        /// </summary>
        private ResourceProvider Provider(params object[] responses)
        {
            var answer = new Answer(responses, _calls);
            return new ResourceProvider(
                Generator.CreateInterfaceProxyWithoutTarget<IResourceQueryService>(answer),
                Generator.CreateInterfaceProxyWithoutTarget<IResourceCommandService>(answer),
                Generator.CreateInterfaceProxyWithoutTarget<IResourceCalculationTemplateCommandService>(answer),
                Generator.CreateInterfaceProxyWithoutTarget<ICurrentProjectInformationProvider>(new Answer(new object[] { _projectId }, new List<string>())),
                _broker);
        }

        private static FolderDto Folder(string name, Guid parentId, Guid projectId) =>
            new FolderDto { Id = Guid.NewGuid(), Name = name, ParentId = parentId, ProjectId = projectId };

        private static ResourceDto Resource(string name, Guid folderId, Guid projectId) =>
            new ResourceDto { Id = Guid.NewGuid(), Name = name, ResourceType = ResourceType.Material, ResourceFolderId = folderId, ProjectId = projectId };

        /// <summary>
        /// Answers each operation with the given response of its return type and records the
        /// operations called.
        /// </summary>
        private sealed class Answer : IInterceptor
        {
            private readonly object[] _responses;
            private readonly List<string> _calls;

            public Answer(object[] responses, List<string> calls)
            {
                _responses = responses;
                _calls = calls;
            }

            public void Intercept(IInvocation invocation)
            {
                _calls.Add(invocation.Method.Name);
                // A method with no matching response, or a void method, gets null.
                invocation.ReturnValue = _responses.FirstOrDefault(r => invocation.Method.ReturnType.IsInstanceOfType(r));
            }
        }
    }
}
