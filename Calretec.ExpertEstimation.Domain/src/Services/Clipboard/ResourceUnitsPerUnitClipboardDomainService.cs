/*
 * Turns resource units-per-unit entries into clipboard models, either one at a time or as a
 * sequence. The sequence overload reuses the single-item mapping, so both give the same result.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public class ResourceUnitsPerUnitClipboardDomainService : DomainService, IResourceUnitsPerUnitClipboardDomainService
    {
        public ResourceUnitPerUnitClipboardModel ToClipboardModel(IResourceUnitPerUnit unitPerUnit)
        {
            return new ResourceUnitPerUnitClipboardModel
            {
                Unit = unitPerUnit.Unit, UnitMultiplier = unitPerUnit.UnitMultiplier, Comment = unitPerUnit.Comment
            };
        }

        /// <summary>
        /// Maps each entry in input order and collects the results into a new list; an empty
        /// sequence gives an empty list, and a null sequence makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public List<ResourceUnitPerUnitClipboardModel> ToClipboardModels(IEnumerable<IResourceUnitPerUnit> unitsPerUnit) => unitsPerUnit.Select(ToClipboardModel).ToList();
    }
}
