/*
 * Converts resource units-per-unit entries into clipboard models, either one at a time or from a
 * sequence.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface IResourceUnitsPerUnitClipboardDomainService
    {
        ResourceUnitPerUnitClipboardModel ToClipboardModel(IResourceUnitPerUnit unitPerUnit);
        /// <summary>
        /// Accepts any IEnumerable and returns a List.
        /// </summary>
        List<ResourceUnitPerUnitClipboardModel> ToClipboardModels(IEnumerable<IResourceUnitPerUnit> unitsPerUnit);
    }
}
