/*
 * Caches the client's global define models, which it fetches from a query service, and keeps them
 * in step with server messages. Load empties the cache and reads the list id, the version and the
 * defines. CreateNewModels wraps each DTO in a model and copies its referenced flag from a second
 * query. The Handle methods apply added, removed and updated defines, version changes and
 * spreadsheet named-cell values. The defines and named-cell handlers then publish
 * GlobalDefinesUpdatedClientMessage. One lock object guards the model list, while
 * GlobalDefinesListId, Version and IsLoaded are set outside it.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Translation;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.GlobalDefines.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.GlobalDefines;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class GlobalDefinesProvider : IGlobalDefinesProvider,
                                         IHandle<GlobalDefinesUpdatedMessage>,
                                         IHandle<GlobalDefinesVersionChangedMessage>,
                                         IHandle<NamedCellUpdateMessage>
    {
        /// <summary>
        /// Monitor locks are re-entrant, so Handle can call CreateNewModels and
        /// ReloadIsReferencedValues can read Defines while this lock is already held.
        /// </summary>
        private readonly object _definesModelAccess = new object();
        /// <summary>
        /// Models enter this list only through CreateNewModels and leave it through Clear or the
        /// removal step in Handle.
        /// </summary>
        private readonly IList<GlobalDefineDataModel> _globalDefines = new List<GlobalDefineDataModel>();
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IGlobalDefineQueryService _globalDefineQueryService;

        public GlobalDefinesProvider(IClientEventBroker clientEventBroker,
                                     IGlobalDefineQueryService globalDefineQueryService)
        {
            _clientEventBroker = clientEventBroker;
            _globalDefineQueryService = globalDefineQueryService;
        }

        public Guid GlobalDefinesListId { get; private set; }
        public int Version { get; private set; }

        /// <summary>
        /// The getter hands out the list instance itself, and the lock covers only fetching the
        /// reference, so callers wanting a stable view snapshot it, as GetTokenMetadata does with
        /// ToArray.
        /// </summary>
        public IEnumerable<IGlobalDefineDataModel> Defines
        {
            get
            {
                lock (_definesModelAccess)
                {
                    return _globalDefines;
                }
            }
        }

        public bool IsLoaded { get; private set; }

        public void Clear()
        {
            lock (_definesModelAccess)
            {
                _globalDefines.Clear();
            }
            // These three properties are reset after the lock is released.
            GlobalDefinesListId = Guid.Empty;
            Version = 0;
            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            // Starting from an empty cache keeps a repeated Load from duplicating models.
            Clear();

            var globalDefines = _globalDefineQueryService.GetGlobalDefines(new GetGlobalDefinesRequest()).GlobalDefineList;
            if (globalDefines != null)
            {
                GlobalDefinesListId = globalDefines.GlobalDefineListId;
                Version = globalDefines.Version;

                // A null or empty define collection leaves the list empty while the id and version
                // are still taken from the response.
                if (!globalDefines.GlobalDefines.IsNullOrEmpty())
                {
                    CreateNewModels(globalDefines.GlobalDefines);
                }
            }

            // The cache counts as loaded even when GlobalDefineList is null, in which case the id
            // stays Guid.Empty and the version 0.
            IsLoaded = true;
        }

        private void CreateNewModels(IEnumerable<Dtos.GlobalDefines.GlobalDefineDto> defineDtos)
        {
            // Reference states for all defines come from one server call per invocation, made
            // before any lock is taken here.
            var isReferencedById = _globalDefineQueryService.DefineReferenceStates(new Dtos.GlobalDefines.Query.DefineReferenceStatesRequest()).GlobalDefineReferenceCheck;

            // The projection runs at ToArray, so every model is built before the lock is entered
            // below.
            var defineModels = defineDtos.Select(d =>
                                                 {
                                                     var defineModel = new GlobalDefineDataModel(d);
                                                     // Defines missing from the dictionary keep the
                                                     // IsReferenced value the constructor gave them; with
                                                     // a dictionary of {A: true} and DTOs A and B, only A
                                                     // is set.
                                                     if (isReferencedById.IsDefineReferencedById.ContainsKey(defineModel.Id))
                                                     {
                                                         defineModel.IsReferenced = isReferencedById.IsDefineReferencedById[defineModel.Id];
                                                     }
                                                     return defineModel;
                                                 })
                                         .ToArray();

            lock (_definesModelAccess)
            {
                _globalDefines.AddRange(defineModels);
            }
        }

        public bool IsOutOfDate()
        {
            // This returns true when the server version differs from the cached Version. A version of 7
            // on both sides gives false.
            return _globalDefineQueryService.GetCurrentVersion(new Dtos.GlobalDefines.Query.GetCurrentVersionRequest()).CurrentVersion != Version;
        }

        public IEnumerable<DefineTokenMetadataDto> GetTokenMetadata()
        {
            // Names gain a leading hash, so a define named Rate is offered as #Rate, with Global
            // as its type.
            return Defines.ToArray()
                          .Select(d => new DefineTokenMetadataDto
                                       {
                                           Name = "#" + d.Name,
                                           Description = d.Description,
                                           Value = d.Value,
                                           DefineType = DefineType.Global,
                                       })
                          .ToArray();
        }

        /// <summary>
        /// Returns the whole server dictionary, including ids that have no model in the cache.
        /// </summary>
        public IDictionary<Guid, bool> ReloadIsReferencedValues()
        {
            var referencesDictionary = _globalDefineQueryService.DefineReferenceStates(new Dtos.GlobalDefines.Query.DefineReferenceStatesRequest()).GlobalDefineReferenceCheck.IsDefineReferencedById;

            lock (_definesModelAccess)
            {
                foreach (var define in Defines)
                {
                    if (referencesDictionary.ContainsKey(define.Id))
                    {
                        define.IsReferenced = referencesDictionary[define.Id];
                    }
                }
            }

            return referencesDictionary;
        }

        [HandleInBackground]
        public void Handle(GlobalDefinesUpdatedMessage message)
        {
            // A message with nothing to add, remove or update returns early and publishes nothing.
            if (message.AddedDefines.IsNullOrEmpty() &&
                message.RemovedIds.IsNullOrEmpty() &&
                message.UpdatedDefines.IsNullOrEmpty())
            {
                return;
            }

            lock (_definesModelAccess)
            {
                // The removal set is built under the lock.
                GlobalDefineDataModel[] removedModels = message.RemovedIds.IsNullOrEmpty()
                                                            ? Array.Empty<GlobalDefineDataModel>()
                                                            : _globalDefines.Where(d => message.RemovedIds.Contains(d.Id))
                                                                            .ToArray();

                // Removal walks the array snapshot, so the list is not changed while Where is
                // still enumerating it.
                foreach (GlobalDefineDataModel removed in removedModels)
                {
                    _globalDefines.Remove(removed);
                }

                if (!message.AddedDefines.IsNullOrEmpty())
                {
                    // Adding goes through CreateNewModels, so a reference-state query to the
                    // server runs while this lock is held.
                    CreateNewModels(message.AddedDefines);
                }

                if (!message.UpdatedDefines.IsNullOrEmpty())
                {
                    foreach (var defineDto in message.UpdatedDefines)
                    {
                        // The steps run in the order remove, add, update, so a define added and
                        // updated in one message receives the update; ids with no cached model are
                        // skipped.
                        var existingDetailModel = _globalDefines.FirstOrDefault(m => m.Id == defineDto.Id);
                        if (existingDetailModel == null)
                        {
                            continue;
                        }

                        DataModelToDtoTranslation.MapFrom(existingDetailModel, defineDto);
                    }
                }
            }

            // The client notification is published after the lock has been released.
            _clientEventBroker.PublishClientMessage(new GlobalDefinesUpdatedClientMessage());
        }

        public void Handle(GlobalDefinesVersionChangedMessage message)
        {
            // Only the cached number changes and the models stay as they are, so IsOutOfDate
            // compares the server against this new value.
            Version = message.NewVersion;
        }

        public void Handle(NamedCellUpdateMessage message)
        {
            List<GlobalDefineDataModel> spreadsheetDefines;
            lock (_definesModelAccess)
            {
                // A filtered copy is taken under the lock, and the value updates below run on
                // those models without holding it.
                spreadsheetDefines = _globalDefines.Where(gd => gd.SpreadsheetId == message.SpreadsheetId)
                                                   .ToList();
            }
            foreach (var defineDto in message.SpreadsheetDefines.Updated)
            {
                // Names with no match are ignored, while SingleOrDefault throws if two defines of
                // this spreadsheet share the same named reference.
                var updatedDefine = spreadsheetDefines.SingleOrDefault(d => d.SpreadsheetNamedReference == defineDto.Name);
                if (updatedDefine != null)
                {
                    updatedDefine.SpreadsheetValue = defineDto.Value;
                }
            }

            // The notification is published even when no define matched.
            _clientEventBroker.PublishClientMessage(new GlobalDefinesUpdatedClientMessage());
        }
    }
}
