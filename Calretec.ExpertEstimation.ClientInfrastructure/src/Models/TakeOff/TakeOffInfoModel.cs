/*
 * Pairs a take-off set id with a line id in an immutable value that is set once in the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.TakeOff
{
    public class TakeOffInfoModel
    {
        public TakeOffInfoModel(Guid takeOffSetId, Guid lineId)
        {
            TakeOffSetId = takeOffSetId;
            LineId = lineId;
        }

        public Guid TakeOffSetId { get; }

        public Guid LineId { get; }
    }
}
