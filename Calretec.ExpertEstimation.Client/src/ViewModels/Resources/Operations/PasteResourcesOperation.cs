/*
 * Pastes resources as one reversible operation, together with the global defines, take-off sets,
 * carbon profiles and code sets that come with them. OnExecute first sends the global defines,
 * take-off sets and carbon profiles through their own command services. It then pastes the
 * resources through the resource provider and turns the response's id maps into a code-set paste
 * context, so code sets are pasted against the ids the server assigned. The result carries a
 * remove operation built from that response and the original requests, and a warning is raised
 * when inserted codes differ from the requested ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;

public class PasteResourcesOperation : ReversibleOperationBase
{
    /// <summary>
    /// Takes only the per-paste arguments; the service parameters of the constructor are not part
    /// of this delegate.
    /// </summary>
    public delegate PasteResourcesOperation Factory(
        Guid lockScope,
        IEnumerable<ResourcePasteRequestDto> resources,
        GlobalDefinePasteRequestDto[] globalDefinesToCreate,
        ResourceTemplatePasteRequest[] resourceTemplatesToCreate,
        TakeOffSetPasteRequest[] takeOffSetsToCreate,
        CodeSetPasteRequest[] codeSetsPasteRequests,
        PasteCarbonProfilesRequest carbonProfileRequest);

    private readonly IResourceProvider _resourceProvider;
    private readonly IGlobalDefineCommandService _globalDefineCommandService;
    private readonly RemovePastedResourcesOperation.Factory _removeOperationFactory;
    /// <summary>
    /// Enumerated more than once: copied to an array for the paste, filtered for the code check,
    /// and handed to the remove operation.
    /// </summary>
    private readonly IEnumerable<ResourcePasteRequestDto> _resources;
    private readonly GlobalDefinePasteRequestDto[] _globalDefinesToCreate;
    private readonly ResourceTemplatePasteRequest[] _resourceTemplatesToCreate;
    private readonly TakeOffSetPasteRequest[] _takeOffSetsToCreate;
    private readonly CodeSetPasteRequest[] _codeSetsPasteRequests;
    private readonly PasteCarbonProfilesRequest _carbonProfileRequest;
    private readonly ICodeSetCommandService _codeSetsCommandService;
    private readonly ITakeOffSetCommandService _takeOffSetCommandService;
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IResourceCalculationTemplateCommandService _templateCommandService;
    private readonly ICarbonProfileCommandService _carbonProfileCommandService;
    /// <summary>
    /// Supplies the list id and version sent with pasted global defines.
    /// </summary>
    private readonly IGlobalDefinesProvider _globalDefinesProvider;

    public PasteResourcesOperation(
        IResourceProvider resourceProvider,
        IGlobalDefineCommandService globalDefineCommandService,
        RemovePastedResourcesOperation.Factory removeOperationFactory,
        Guid lockScope,
        ICollection<ResourcePasteRequestDto> resources,
        GlobalDefinePasteRequestDto[] globalDefinesToCreate,
        ResourceTemplatePasteRequest[] resourceTemplatesToCreate,
        TakeOffSetPasteRequest[] takeOffSetsToCreate,
        CodeSetPasteRequest[] codeSetsPasteRequests,
        PasteCarbonProfilesRequest carbonProfileRequest,
        ICodeSetCommandService codeSetsCommandService,
        ITakeOffSetCommandService takeOffSetCommandService,
        IClientEventBroker clientEventBroker,
        IResourceCalculationTemplateCommandService templateCommandService,
        IGlobalDefinesProvider globalDefinesProvider,
        ICarbonProfileCommandService carbonProfileCommandService) : base(lockScope)
    {
        _resourceProvider = resourceProvider;
        _globalDefineCommandService = globalDefineCommandService;
        _removeOperationFactory = removeOperationFactory;
        _resources = resources;
        _globalDefinesToCreate = globalDefinesToCreate;
        _resourceTemplatesToCreate = resourceTemplatesToCreate;
        _takeOffSetsToCreate = takeOffSetsToCreate;
        _codeSetsPasteRequests = codeSetsPasteRequests;
        _carbonProfileRequest = carbonProfileRequest;
        _codeSetsCommandService = codeSetsCommandService;
        _takeOffSetCommandService = takeOffSetCommandService;
        _clientEventBroker = clientEventBroker;
        _templateCommandService = templateCommandService;
        _globalDefinesProvider = globalDefinesProvider;
        _carbonProfileCommandService = carbonProfileCommandService;
    }

    /// <summary>
    /// Steps run in a fixed order: dependent items, then resources, then code sets. Code sets need
    /// the new resource ids from the resource paste response, so they cannot be sent earlier. The
    /// resource paste is started with Task.Run and its Result is read, so this method blocks until
    /// the provider returns. That call gets an empty CodeSetsPasteContext; code sets are pasted
    /// separately afterwards.
    /// </summary>
    public override ReversibleOperationResult OnExecute()
    {
        //Global Defines
        if (_globalDefinesToCreate != null && _globalDefinesToCreate.Any())
        {
            // Skipped when the array is null or empty. The request is tied to the provider's
            // current list id and version.
            _globalDefineCommandService.PasteGlobalDefines(
                new PasteGlobalDefinesRequest
                {
                    GlobalDefineListId = _globalDefinesProvider.GlobalDefinesListId,
                    GlobalDefineListVersion = _globalDefinesProvider.Version,
                    GlobalDefinePasteRequests = _globalDefinesToCreate.ToList()
                });
        }

        //Take off sets
        if (_takeOffSetsToCreate != null && _takeOffSetsToCreate.Any())
        {
            _takeOffSetCommandService.PasteTakeOffSets(new PasteTakeOffSetsRequest
            {
                TakeOffSetPasteRequests = _takeOffSetsToCreate.ToList()
            });
        }

        //Carbon profiles
        if (_carbonProfileRequest is not null && _carbonProfileRequest.HasData())
        {
            // Sent only when a request exists and HasData reports content.
            _carbonProfileCommandService.Paste(_carbonProfileRequest);
        }

        //Resources
        var response = Task.Run(() => _resourceProvider.PasteResources(
            _resources.ToArray(),
            _globalDefinesToCreate,
            _takeOffSetsToCreate,
            _resourceTemplatesToCreate,
            new CodeSetsPasteContext(),
            LockScope)).Result;

        //Code Sets
        var context = new CodeSetsPasteContext
        {
            CodeSets = _codeSetsPasteRequests.ToList(),
            ResourceIdLookups = response.NewResourceIdByPastedResourceId
                .ToDictionaryWithCapacity(k => k.Key, v => new ItemIdLookupsContext
                {
                    PastedId = v.Key,
                    NewItemId = v.Value
                })
        };

        // ResourceIdLookups is keyed by pasted resource id, each entry holding the pasted and new
        // id; for example, pasted A mapped to new B gives A -> {PastedId A, NewItemId B}. The
        // group cost-estimate-line lookup uses the same keys. For each key with a match, its line
        // id pairs are added to that entry's NewCostEstimateLineIdByPastedId. Keys with no
        // matching resource are skipped.
        if (!response.GroupResourceCostEstimateLineLookup.IsNullOrEmpty())
        {
            foreach (var groupEstimationChildrenResourceLookup in response.GroupResourceCostEstimateLineLookup)
            {
                var resourceLookup = context.ResourceIdLookups.GetValueOrDefault(groupEstimationChildrenResourceLookup.Key);
                if (resourceLookup == null)
                    continue;

                resourceLookup.NewCostEstimateLineIdByPastedId.AddRange(groupEstimationChildrenResourceLookup.Value);
            }
        }

        // Sent even when no code sets were requested; the context still carries the resource id
        // lookups.
        _codeSetsCommandService.PasteCodeSets(new PasteCodeSetsRequest
        {
            PasteContext = context
        });
        
        // Deferred query over the requested non-blank codes; it is re-run for every inserted code
        // tested below.
        var requestedCodes = _resources
            .Where(r => r.Resource.Code.IsNotNullOrWhiteSpace())
            .Select(r => r.Resource.Code);

        // Warns when any inserted resource has a non-blank code that was not requested. For
        // example, requesting "W1" and getting back "W1-1" triggers the alert. Blank codes on
        // either side are ignored.
        if (response.InsertedResources.Values
            .Where(r => r.Code.IsNotNullOrWhiteSpace())
            .Select(r => r.Code)
            .Where(c => !requestedCodes.Contains(c))
            .Any())
        {
            Alert.OfWarning("Paste Resource", "The Code field on some pasted resources was altered as the Code(s) were already in use.");
        }

        // The remove operation gets the same lock scope, the full paste response and the original
        // requests.
        return new ReversibleOperationResult(_removeOperationFactory(LockScope, response, _resources));
    }
}
