/*
 * Declares conversions from clipboard models back into take-off domain objects. The three
 * FromClipboardModel overloads are told apart by parameter type: one take-off, an array of
 * defines, or an array of attributes.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Domain.Services.Creation;

public interface ITakeOffCreateDomainService
{
    /// <summary>
    /// The take-off and attribute overloads both take a Guid-to-Guid mapping dictionary. The
    /// defines overload takes none.
    /// </summary>
    IUpdateableTakeOff FromClipboardModel(TakeOffClipboardModel takeOff, Dictionary<Guid, Guid> attributeIdMapping);

    TakeOffDefineList FromClipboardModel(
        TakeOffDefineClipboardModel[] takeOffDefineClipboardModel);

    TakeOffAttributeList FromClipboardModel(
        TakeOffAttributeClipboardModel[] takeOffAttributeClipboardModel, Dictionary<Guid, Guid> idMapping);
        
}
