/*
 * Paste request state: resolutions for take-off sets and global defines, renamed resources keyed
 * by string, a Guid-to-Guid resource id lookup and resource currencies to update, all of them
 * settable.
 */
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IPasteRequest : IRequest, IRequestResponse
    {
        List<TakeOffSetPasteRequest> TakeOffSetResolutions { get; set; }
        List<GlobalDefinePasteRequestDto> GlobalDefineResolutions { get; set; }
        Dictionary<string, string> RenamedResourcesDuringPaste { get; set; }
        Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; }
        List<ResourceCurrencyPasteDto> ResourceCurrenciesToUpdate { get; set; }
    }
}
