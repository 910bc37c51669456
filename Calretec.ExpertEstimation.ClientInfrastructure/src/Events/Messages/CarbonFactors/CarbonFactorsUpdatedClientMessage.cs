/*
 * All four properties are get-only and set once by the constructor; subscribers read three factor
 * collections and one grouping flag.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonFactors
{
    /// <summary>
    /// The project's carbon factors changed: the factors added, updated and removed, and whether
    /// the grouping of any factor changed.
    /// </summary>
    public class CarbonFactorsUpdatedClientMessage : ClientMessageBase
    {
        public CarbonFactorsUpdatedClientMessage(IReadOnlyCollection<CarbonFactorDataModel> added, IReadOnlyCollection<CarbonFactorDataModel> updated, IReadOnlyCollection<CarbonFactorDataModel> removed, bool factorGroupingsChanged)
        {
            // A null argument becomes an empty array, so handlers can enumerate Added, Updated and
            // Removed without null checks. A passed collection is stored by reference as given,
            // not copied.
            Added = added ?? new CarbonFactorDataModel[0];
            Updated = updated ?? new CarbonFactorDataModel[0];
            Removed = removed ?? new CarbonFactorDataModel[0];
            FactorGroupingsChanged = factorGroupingsChanged;
        }

        public IReadOnlyCollection<CarbonFactorDataModel> Added { get; }

        public IReadOnlyCollection<CarbonFactorDataModel> Updated { get; }

        public IReadOnlyCollection<CarbonFactorDataModel> Removed { get; }

        public bool FactorGroupingsChanged { get; }
    }
}
