/*
 * A numbered calendar line that holds a decimal value for each penalty rate classification id.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ITemplateCalendarLine : IEntity, IIdentifiable, IGetPersisted
    {
        int LineNumber { get; }
        IDictionary<Guid, decimal> PenaltyRateClassificationValues { get; }
    }
}
