/*
 * Clipboard payload of copied cost schedule items of type T, with the project Guid, resource
 * schedule details, take-off sets, code schedule details, matrices and user defined columns. T is
 * covariant, so a model holding a derived item type can be used where a base item model is
 * expected.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    public interface ICostScheduleClipboardModel<out T> : IHaveMatrices, IAmAClipboardModel, ICopyUserDefinedColumns where T : CostScheduleItemClipboardModel
    {
        Guid ProjectId { get; }
        T[] CostScheduleItems { get; }
        ResourceScheduleDetailsClipboardModel ResourceScheduleDetails { get; }
        List<TakeOffSetClipboardModel> TakeOffSets { get; }
        Dictionary<string, HashSet<string>> ResourceTakeOffReferenceDependencies { get; set; }
        CodeScheduleClipboardModel CodeScheduleDetails { get; }
    }
}
