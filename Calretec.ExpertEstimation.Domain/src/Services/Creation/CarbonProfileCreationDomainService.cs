/*
 * Creates carbon profiles for a project and re-adds profiles that were removed or pasted, writing
 * through the project's CarbonProfiles aggregate, which is fetched for write under the shared unit
 * of work. Create adds one new profile. ReInsert and Paste first add any carbon factors that are
 * missing by name, then re-add each profile under its own id, and ReInsert also restores resource
 * allocations on the resource schedule. Paste and UndoPaste also overwrite existing profiles
 * listed in the request, first collecting their prior state as clipboard models so the caller can
 * reverse the change. Clipboard factor values are keyed by factor name and resolved to ids through
 * the aggregate's name lookup, so factors must be created before those values are mapped.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using ICarbonFactor = Calretec.ExpertEstimation.Interfaces.ICarbonFactor;
using ICarbonProfile = Calretec.ExpertEstimation.Interfaces.ICarbonProfile;
using ICarbonProfileAllocation = Calretec.ExpertEstimation.Interfaces.ICarbonProfileAllocation;
using ICarbonProfileFactorValue = Calretec.ExpertEstimation.Interfaces.ICarbonProfileFactorValue;
using IUnitOfWork = Calretec.ExpertEstimation.Domain.Interfaces.IUnitOfWork;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// Domain service for carbon profile writes; every public method loads the aggregate with
    /// GetForWrite and the inherited UnitOfWork rather than changing entities on its own.
    /// </summary>
    public sealed class CarbonProfileCreationDomainService : DomainServiceThatWritesAggregates, ICarbonProfileCreationDomainService
    {
        private readonly ICarbonProfileRepository _carbonProfileRepository;
        /// <summary>
        /// Used only by ReInsert, to restore carbon profile allocations on resources.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CarbonProfileCreationDomainService(IUnitOfWork unitOfWork,
            ICarbonProfileRepository carbonProfileRepository,
            IResourceScheduleRepository resourceScheduleRepository
        ) : base(unitOfWork)
        {
            _carbonProfileRepository = carbonProfileRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        /// <summary>
        /// Adds a single new profile to the project's aggregate and returns it as the only element
        /// of the response array.
        /// </summary>
        public AddCarbonProfileResponse Create(Guid projectId)
        {
            ICarbonProfile carbonProfile = _carbonProfileRepository.GetForWrite(projectId, UnitOfWork)
                .AddProfile(projectId);

            return new AddCarbonProfileResponse(new CarbonProfileDto[]
            {
                CarbonProfileDto.Create(carbonProfile)
            });
        }

        /// <summary>
        /// Returns the ids of the re-added profiles in the same order as the profiles argument; an
        /// empty profiles array is rejected before anything is loaded.
        /// </summary>
        public Guid[] ReInsert(Guid projectId,
            CarbonProfileDto[] profiles,
            CarbonFactorDto[] factors,
            Dictionary<Guid, CarbonProfileAllocationDto[]> removedResourceAllocations)
        {
            if (profiles == null || profiles.Length == 0)
                throw new ArgumentException("Profiles cannot be null or empty.", nameof(profiles));

            CarbonProfiles carbonProfiles = _carbonProfileRepository.GetForWrite(projectId, UnitOfWork);
            
            // Missing factors are added before any profile is re-added, so the aggregate already
            // holds them when the profile factor values are attached.
            CreateFactorsIfRequired(projectId, carbonProfiles, factors.Cast<ICarbonFactor>().ToArray());
            
            List<Guid> reinsertedProfileIds = new List<Guid>();
            foreach (CarbonProfileDto profileDto in profiles)
            {
                // Here the factor values come straight from the DTO, whereas Paste resolves
                // clipboard values by factor name.
                ICarbonProfileFactorValue[] factorValues = profileDto.FactorValues
                    .Select(CarbonProfileFactorValue.Create)
                    .ToArray();
                
                ICarbonProfile carbonProfile = carbonProfiles.ReAddProfile(projectId,
                    profileDto.Id,
                    profileDto.Name,
                    profileDto.Description,
                    profileDto.Unit,
                    profileDto.Category,
                    profileDto.Notes,
                    factorValues);
                // The id recorded is the one on the profile returned by the aggregate.
                reinsertedProfileIds.Add(carbonProfile.Id);
            }

            // Allocations are restored only after all profiles are back, so every allocation
            // points to a profile that exists again.
            ReinsertResourceCarbonProfileAllocations(projectId, removedResourceAllocations);

            return reinsertedProfileIds.ToArray();
        }

        public ReInsertCarbonProfileResponse Paste(Guid projectId,
            PasteCarbonProfilesRequest request)
        {
            if (request is null)
                throw new ArgumentNullException(nameof(request));

            // Requests for which HasData returns false are rejected before the aggregate is
            // loaded.
            if (request.HasData() == false)
                throw new ArgumentException("Profile Paste Request does not contain valid data.", nameof(request));

            CarbonProfiles carbonProfiles = _carbonProfileRepository.GetForWrite(projectId, UnitOfWork);
            
            CreateFactorsIfRequired(projectId, carbonProfiles, request.Factors.Cast<ICarbonFactor>().ToArray());

            // The name lookup is taken after CreateFactorsIfRequired, so it includes any factors
            // the paste has just added.
            IReadOnlyDictionary<string, ICarbonFactor> carbonFactorsByName = carbonProfiles.GetFactorsByName();

            List<Guid> updatedProfileIds = new List<Guid>();
            foreach (CarbonProfileClipboardModel profileDto in request.NewProfiles)
            {
                // ToArray forces the lazy mapping at this point, so an unknown factor name throws
                // before this profile is re-added.
                ICarbonProfileFactorValue[] factorValues = MapPasteFactorValues(profileDto, carbonFactorsByName).ToArray();

                ICarbonProfile profile = carbonProfiles.ReAddProfile(projectId, profileDto.Id, profileDto.Name,
                    profileDto.Description,
                    profileDto.Unit,
                    profileDto.Category,
                    profileDto.Notes,
                    factorValues);

                updatedProfileIds.Add(profile.Id);
            }

            // Collects snapshots of existing profiles taken just before the paste overwrites them;
            // the response returns them so the paste can be undone.
            List<CarbonProfileClipboardModel> removedProfiles = new List<CarbonProfileClipboardModel>();

            UpdateExistingProfiles(projectId, request.UpdateExistingCarbonProfiles, carbonProfiles, removedProfiles, carbonFactorsByName);

            return new ReInsertCarbonProfileResponse(
                updatedProfileIds.ToArray(),
                removedProfiles.ToArray());
        }

        /// <summary>
        /// Deletes the pasted profiles by id and returns them as clipboard models, so the paste can
        /// be done again. It then writes the request's saved versions back onto the existing
        /// profiles, and the state those overwrite is collected in the same way.
        /// </summary>
        public UndoPasteCarbonProfileResponse UndoPaste(Guid projectId, 
            UndoPasteCarbonProfilesRequest request)
        {
            CarbonProfiles carbonProfiles = _carbonProfileRepository.GetForWrite(projectId, UnitOfWork);
            var profiles = carbonProfiles.Delete(projectId, request.IdsToRemove);
            // The factor lookup is read from the aggregate after the delete and is used to express
            // each deleted profile's values by factor name.
            IReadOnlyDictionary<Guid, ICarbonFactor> factorsById = carbonProfiles.FactorsById;
            CarbonProfileClipboardModel[] dtos = profiles
                .Select(item => CarbonProfileClipboardModel.Create(CarbonProfileDto.Create(item), factorsById))
                .ToArray();

            List<CarbonProfileClipboardModel> removedProfiles = new List<CarbonProfileClipboardModel>();

            IReadOnlyDictionary<string, ICarbonFactor> carbonFactorsByName = carbonProfiles.GetFactorsByName();
            UpdateExistingProfiles(projectId, request.UpdateExistingCarbonProfiles, carbonProfiles, removedProfiles, carbonFactorsByName);

            return new UndoPasteCarbonProfileResponse(dtos, removedProfiles.ToArray());
        }
        
        /// <summary>
        /// For each resource, merges the saved allocations into its current ones. A profile with no
        /// allocation on the resource is added, and one whose multiplier differs is changed to the
        /// saved multiplier.
        /// </summary>
        private void ReinsertResourceCarbonProfileAllocations(
            Guid projectId,
            Dictionary<Guid, CarbonProfileAllocationDto[]> removedResourceAllocations)
        {
            // With nothing to restore, the resource schedule is never loaded for write.
            if (removedResourceAllocations.Count == 0)
                return;

            ResourceSchedule resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            foreach (KeyValuePair<Guid, CarbonProfileAllocationDto[]> kvp in removedResourceAllocations)
            {
                Guid resourceId = kvp.Key;
                IUpdatableBaseResource resource = resourceSchedule.GetResourceOfType<IUpdatableBaseResource>(resourceId);
                // A resource that no longer exists is logged and skipped, and the remaining
                // resources are still processed.
                if (resource is null)
                {
                    Serilog.Log.Error(
                        "Unable to find resource {resourceId} to reinsert carbon profile allocation",
                        resourceId);

                    continue;
                }

                // Works on a copy of the list, so the resource only sees the result through
                // UpdateCarbonProfileAllocations.
                List<ICarbonProfileAllocation> carbonProfileAllocations =
                    new List<ICarbonProfileAllocation>(resource.CarbonProfileAllocations);

                bool forceUpdate = false;
                foreach (CarbonProfileAllocationDto newAllocation in kvp.Value)
                {
                    // Allocations are matched by carbon profile id, and only the first match is
                    // considered.
                    ICarbonProfileAllocation oldAllocation = carbonProfileAllocations.FirstOrDefault(item =>
                        item.CarbonProfileId == newAllocation.CarbonProfileId);
                    if (oldAllocation is null)
                    {
                        carbonProfileAllocations.Add(
                            new CarbonProfileAllocation(newAllocation.CarbonProfileId, newAllocation.Multiplier));
                        forceUpdate = true;
                    }
                    else if (oldAllocation.Multiplier != newAllocation.Multiplier)
                    {
                        ((CarbonProfileAllocation)oldAllocation).SetFactor(newAllocation.Multiplier);
                        // The matching allocation is changed in place through SetFactor, so the
                        // copied list already holds the new multiplier.
                        forceUpdate = true;
                    }
                }

                // The resource is updated only when something changed. For example, if a resource
                // holds A×2 and the saved set is A×2 and B×1, B is added and the update gets [A×2,
                // B×1]; if the saved set is A×2 alone, no update is made.
                if (forceUpdate)
                {
                    resource.UpdateCarbonProfileAllocations(projectId, carbonProfileAllocations.ToArray());
                }
            }
        }

        /// <summary>
        /// Adds only those factors whose name is not already a key in the aggregate's name lookup;
        /// an empty input returns at once.
        /// </summary>
        private void CreateFactorsIfRequired(Guid projectId, CarbonProfiles carbonProfiles,
            ICarbonFactor[] factors)
        {
            if (factors.Length == 0)
                return;
            
            IReadOnlyDictionary<string, ICarbonFactor> existingFactors = carbonProfiles.GetFactorsByName();

            CarbonFactor[] factorsToAdd = factors
                .Where(item => existingFactors.TryGetValue(item.Name, out _) == false)
                .Select(CarbonFactor.Create)
                .ToArray();

            // AddFactors is skipped when every incoming name already exists.
            if (factorsToAdd.Length > 0)
            {
                carbonProfiles.AddFactors(projectId, factorsToAdd);
            }
        }

        /// <summary>
        /// For each clipboard profile whose id exists in the aggregate, a snapshot of its current
        /// state goes into undoProfiles before its description, category, notes, unit and factor
        /// values are overwritten. Ids that are not found are skipped without error, and the
        /// profile name is left unchanged.
        /// </summary>
        private static void UpdateExistingProfiles(
            Guid projectId,
            CarbonProfileClipboardModel[] updateExistingCarbonProfiles,
            CarbonProfiles carbonProfiles,
            List<CarbonProfileClipboardModel> undoProfiles,
            IReadOnlyDictionary<string, ICarbonFactor> carbonFactorsByName)
        {
            foreach (CarbonProfileClipboardModel clipboardProfileDto in updateExistingCarbonProfiles)
            {
                if (carbonProfiles.TryGetValue(clipboardProfileDto.Id, out ICarbonProfile existingProfile))
                {
                    var carbonProfileClipboardModel = CarbonProfileClipboardModel.Create(CarbonProfileDto.Create(existingProfile), carbonProfiles.FactorsById);
                    undoProfiles.Add(carbonProfileClipboardModel);
                    
                    existingProfile.SetDescription(projectId, clipboardProfileDto.Description);
                    existingProfile.SetCategory(projectId, clipboardProfileDto.Category);
                    existingProfile.SetNotes(projectId, clipboardProfileDto.Notes);
                    existingProfile.SetUnit(projectId, clipboardProfileDto.Unit);

                    ICarbonProfileFactorValue[] carbonProfileFactorValues = MapPasteFactorValues(clipboardProfileDto, carbonFactorsByName).ToArray();
                    
                    // SyncFactorValues receives the values mapped from the clipboard entry, with
                    // factor names already resolved to factor ids.
                    existingProfile.SyncFactorValues(projectId, carbonProfileFactorValues);
                    
                    // Profile Id remains the same
                }
            }
        }

        /// <summary>
        /// Lazy iterator that turns the clipboard's name-to-value pairs into factor values keyed by
        /// factor id; the lookup passed in is keyed by factor name despite its parameter name. A
        /// name missing from the lookup throws an ArgumentException when enumeration reaches it.
        /// </summary>
        private static IEnumerable<ICarbonProfileFactorValue> MapPasteFactorValues(
            CarbonProfileClipboardModel profileDto, 
            IReadOnlyDictionary<string, ICarbonFactor> carbonProfilesFactorsById)
        {
            foreach (var kvp in profileDto.FactorsValues)
            {
                var factorName = kvp.Key;
                var value = kvp.Value;
                
                if (carbonProfilesFactorsById.TryGetValue(factorName, out var carbonProfileFactor ) == false )
                {
                    throw new ArgumentException($"Factor with name '{factorName}' not found.");
                }
                
                // Each value is paired with the id of the factor that has that name.
                yield return new CarbonProfileFactorValue(carbonProfileFactor.Id, value);
            }
        }
    }
}
