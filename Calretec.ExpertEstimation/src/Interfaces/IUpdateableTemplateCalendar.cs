using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Template calendar editing. Lock the calendar before using this interface.
    /// </summary>
    public interface IUpdateableTemplateCalendar : ITemplateCalendar
    {
        ITemplateCalendarLine InsertLine(Guid lineId, int lineNumber, IDictionary<Guid, decimal> classificationValues);
        void RemoveAllLines();
        void RemoveClassificationValue(Guid lineId, Guid classificationId);
        /// <summary>
        /// Only this setter takes a project id. RemoveClassificationValue does not.
        /// </summary>
        void SetClassificationValue(Guid projectId, Guid lineId, Guid classificationId, decimal value);
        /// <summary>
        /// This is a readonly property as read locks and can not be acquired here as it shouldn't happen
        /// as one calls the Lock(..) method first when using this interface.
        /// </summary>
        Guid LockId { get; }
    }
}
