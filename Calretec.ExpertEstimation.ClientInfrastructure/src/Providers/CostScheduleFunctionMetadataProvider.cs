/*
 * Gathers cost schedule function metadata from three sources into one list for callers: functions
 * that subclasses load through LoadMetadata, global defines taken from the global defines
 * provider, and take-off defines fetched from a query service. The class subscribes to two
 * Caliburn.Micro update messages, and each one rebuilds only the matching define list.
 * FunctionMetadata merges the three into one sequence sorted by name. A take-off define hides any
 * global define whose name matches, ignoring case. Each define list has its own lock, and readers
 * copy a list under its lock before combining.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using static Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.DefineTokenMetadataViewModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public abstract class CostScheduleFunctionMetadataProvider : ICostScheduleFunctionMetadataProvider,
        IHandle<GlobalDefinesUpdatedClientMessage>, IHandle<TakeOffSetDefinesUpdatedClientMessage>
    {
        protected readonly IFunctionMetadataQueryService FunctionMetadataQueryService;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        protected readonly ITakeOffDefineQueryService TakeOffDefineQueryService;
        private readonly GlobalDefineFactory _globalDefineMetaDataFactory;
        /// <summary>
        /// Read in FunctionMetadata without either lock, so it is not covered by the define locks.
        /// </summary>
        protected readonly BindableCollectionEx<TokenMetadataViewModel> CostScheduleFunctions = new BindableCollectionEx<TokenMetadataViewModel>(true);

        /// <summary>
        /// Two separate locks let a global refresh and a take-off refresh run without waiting on
        /// each other.
        /// </summary>
        private readonly object _globalDefinesLock = new object();
        private readonly object _takeOffDefinesLock = new object();

        protected readonly List<TokenMetadataViewModel> GlobalDefines;
        protected readonly List<TokenMetadataViewModel> TakeOffDefines;

        protected CostScheduleFunctionMetadataProvider(IFunctionMetadataQueryService functionMetadataQueryService,
            IGlobalDefinesProvider globalDefinesProvider,
            ITakeOffDefineQueryService takeOffDefineQueryService, GlobalDefineFactory globalDefineMetaDataFactory)
        {
            FunctionMetadataQueryService = functionMetadataQueryService;
            _globalDefinesProvider = globalDefinesProvider;
            TakeOffDefineQueryService = takeOffDefineQueryService;
            _globalDefineMetaDataFactory = globalDefineMetaDataFactory;

            GlobalDefines = new List<TokenMetadataViewModel>();
            TakeOffDefines = new List<TokenMetadataViewModel>();
        }

        public IEnumerable<TokenMetadataViewModel> FunctionMetadata
        {
            get
            {
                List<TokenMetadataViewModel> globalDefines;
                List<TokenMetadataViewModel> takeOffDefines;
                lock (_globalDefinesLock)
                {
                    // Snapshots are taken so the LINQ query below runs on stable copies after the
                    // locks are released.
                    globalDefines = GlobalDefines.ToList();
                }
                lock (_takeOffDefinesLock)
                {
                    takeOffDefines = TakeOffDefines.ToList();
                }

                // Global defines shadowed by a take-off define are removed first, using a
                // case-insensitive match. For example, global "#Width" and take-off "#WIDTH" yield
                // only the take-off entry. Union then drops only items that the default equality
                // comparer treats as equal.
                return CostScheduleFunctions
                    .Union(globalDefines.Except(globalDefines.Where(gd => takeOffDefines.Any(d => string.Equals(d.Name, gd.Name, StringComparison.OrdinalIgnoreCase))).ToList())
                        .Union(takeOffDefines))
                    .OrderBy(f => f.Name);
            }
        }

        public abstract void LoadMetadata();

        /// <summary>
        /// Afterwards GlobalDefines holds one newly built view model for each provider define,
        /// keyed "#" plus its name. Names the provider no longer has are dropped. Existing entries
        /// are rebuilt by the factory, not updated in place.
        /// </summary>
        protected void MergeGlobalDefineMetaData()
        {
            lock (_globalDefinesLock)
            {
                // ToDictionary throws if the provider returns two defines with the same name.
                var globalDefinesMetaData = _globalDefinesProvider.Defines.ToDictionary(d => "#" + d.Name);

                var match = new Dictionary<string, TokenMetadataViewModel>();
                foreach (var globalDefine in GlobalDefines)
                {
                    if (globalDefinesMetaData.ContainsKey(globalDefine.Name))
                    {
                        // Add throws if GlobalDefines already holds two entries with the same
                        // name.
                        match.Add(globalDefine.Name,
                            (TokenMetadataViewModel) _globalDefineMetaDataFactory(globalDefinesMetaData[globalDefine.Name]));
                    }
                }

                foreach (var item in globalDefinesMetaData)
                {
                    if (!match.ContainsKey(item.Key))
                    {
                        match.Add(item.Key, (TokenMetadataViewModel) _globalDefineMetaDataFactory(item.Value));
                    }
                }

                // The list is replaced inside the lock, so FunctionMetadata copies either the old
                // contents or the new ones.
                GlobalDefines.ReplaceWith(match.Values);
            }
        }

        protected void MergeTakeOffDefineMetaData()
        {
            var request = new TakeOffDefineFunctionMetadataRequest();
            // The service call happens before the lock is taken, so a slow request does not block
            // readers of TakeOffDefines.
            var result = TakeOffDefineQueryService.GetTakeOffDefineFunctionMetadata(request);

            var takeOffDefinesMetaData = result.TokenMetadataDtos;

            lock (_takeOffDefinesLock)
            {
                // Matching is by calvetro, case-sensitive name. Matches are updated in place, and
                // unmatched DTOs are added as new view models.
                TakeOffDefines.SyncFrom(takeOffDefinesMetaData, (csfdto, csf) => csf.Name == csfdto.Name,
                    (csfdto, csf) => { csf.UpdateFromDto(csfdto); }, csfdto => TakeOffDefines.Add(new TokenMetadataViewModel(csfdto)), null);
            }
        }

        [HandleInBackground]
        public void Handle(GlobalDefinesUpdatedClientMessage message)
        {
            // Global define messages only trigger the rebuild; the message content is not used.
            MergeGlobalDefineMetaData();
        }

        public void Handle(TakeOffSetDefinesUpdatedClientMessage message)
        {
            // The message content is ignored; the full take-off metadata is fetched again and
            // synced.
            MergeTakeOffDefineMetaData();
        }
    }
}
