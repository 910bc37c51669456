/*
 * Keeps an in-memory, case-insensitive set of supplier names for the client. Load replaces the set
 * with names fetched from the query service, marks it loaded and publishes a loaded message.
 * Handle adds names from resource supplier updates, but only once a load has happened, and Clear
 * empties the set and resets the flag. Every access to the set goes through one lock, and
 * Suppliers hands out a sorted copy rather than the live set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.Suppliers.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Supplier names used in the open project (resources, subcontractor and quotation
    /// comparisons), loaded from the server and extended when resource suppliers change.
    /// </summary>
    public class SuppliersProvider : ISuppliersProvider,
        IHandle<BaseResourceSuppliersUpdatedMessage>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ISuppliersQueryService _suppliersQueryService;
        private readonly object _lock = new object();
        /// <summary>
        /// With this comparer "Acme" and "ACME" are one entry, and the spelling added first is the
        /// one kept.
        /// </summary>
        private readonly HashSet<string> _suppliers = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

        public SuppliersProvider(IClientEventBroker clientEventBroker, ISuppliersQueryService suppliersQueryService)
        {
            _clientEventBroker = clientEventBroker;
            _suppliersQueryService = suppliersQueryService;
        }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Sorted snapshot; names differing only in case count once.
        /// </summary>
        public IEnumerable<string> Suppliers
        {
            get
            {
                lock (_lock)
                {
                    // ToArray copies inside the lock, so callers can enumerate the result while
                    // Load or Handle change the set.
                    return _suppliers.OrderBy(s => s).ToArray();
                }
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _suppliers.Clear();
            }

            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            // Cancellation is checked only here; once the service call starts, the load runs to
            // completion.
            if (cancelToken.IsCancellationRequested) return;

            // The server call runs outside the lock, so readers of Suppliers are not blocked while
            // it waits.
            var info = _suppliersQueryService.GetSuppliers(new GetSuppliersRequest()).SuppliersInfo;

            lock (_lock)
            {
                // Clearing first drops names the server no longer returns. If info is null the set
                // ends empty, yet IsLoaded still becomes true.
                _suppliers.Clear();
                if (info != null)
                {
                    AddNames(info.ResourceSuppliers);
                    AddNames(info.SubcontractComparisonSuppliers);
                    AddNames(info.QuotationComparisonSuppliers);
                }
            }

            IsLoaded = true;
            _clientEventBroker.PublishClientMessage(new SuppliersProviderLoadedClientMessage());
        }

        /// <summary>
        /// New supplier names become available at once; a name no longer used stays until the next
        /// load.
        /// </summary>
        public void Handle(BaseResourceSuppliersUpdatedMessage message)
        {
            // Updates arriving before a load are dropped; the next Load rebuilds the whole set
            // from the server.
            if (!IsLoaded || message.UpdatedSuppliersById == null) return;

            lock (_lock)
            {
                AddNames(message.UpdatedSuppliersById.Values);
            }
        }

        /// <summary>
        /// Callers must hold _lock. Null or blank names are skipped and the rest trimmed, so " Acme
        /// " and "acme" end up as one entry.
        /// </summary>
        private void AddNames(IEnumerable<string> names)
        {
            if (names == null) return;

            foreach (var name in names.Where(n => !string.IsNullOrWhiteSpace(n)))
            {
                _suppliers.Add(name.Trim());
            }
        }
    }
}
