/*
 * Editing contract for a take-off. Lines are appended, inserted with their full content and
 * formatting, or removed by number, and single attribute values can be set or removed on each
 * line.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IUpdateableTakeOff : ITakeOff
    {
        ITakeOffLine AddLine();
        ITakeOffLine InsertLine(Guid lineId, int lineNumber, string comment, string formula, string define,
            string unit, IDictionary<Guid, decimal?> attributeValues, bool isBold, bool isUnderlined, bool isItalics,
            SerializableColor highlight);

        void RemoveLine(int lineNumber);
        void RemoveAllLines();
        void RemoveAttributeValue(Guid lineId, Guid attributeId);
        /// <summary>
        /// Unlike RemoveAttributeValue, this method takes a project id, and the value it sets may
        /// be null.
        /// </summary>
        void SetAttributeValue(Guid projectId, Guid lineId, Guid attributeId, decimal? value);
    }
}
