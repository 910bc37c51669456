/*
 * Converts cash flow settings, an id plus a list of calendars, between the domain CashFlowSettings
 * and this protobuf-net contract. It maps null to null and converts each calendar through its own
 * surrogate cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowSettingsSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public List<CalendarSurrogate> Calendars { get; }

        /// <summary>
        /// Calendars starts empty so that a deserialized instance with no calendars gives the
        /// Select below an empty list rather than null.
        /// </summary>
        public CashFlowSettingsSurrogate()
        {
            Calendars = new List<CalendarSurrogate>();
        }

        public CashFlowSettingsSurrogate(Guid id, List<CalendarSurrogate> calendars)
        {
            Id = id;
            Calendars = calendars;
        }

        public static implicit operator CashFlowSettingsSurrogate(CashFlowSettings value)
        {
            return value == null
                ? null
                : new CashFlowSettingsSurrogate(
                    value.Id,
                    value.Calendars.Select(i => (CalendarSurrogate)(Calendar)i).ToList());
        }

        public static implicit operator CashFlowSettings(CashFlowSettingsSurrogate value)
        {
            // Id is set in the object initializer, after the constructor has run, so the stored id
            // replaces any id the constructor assigned.
            return value == null
                ? null
                : new CashFlowSettings(value.Calendars.Select(i => (Calendar)i).ToList()) { Id = value.Id };
        }
    }
}
