/*
 * Converts a calculation sheet between its domain form and a protobuf-net contract, in both
 * directions. Each sheet line goes through the line surrogate's own operators, and the managed
 * defines go through their surrogate. A sheet is therefore rebuilt from converted parts rather
 * than copied as one object.
 */
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceCalculationSheetSurrogate
    {
        [ProtoMember(1)]
        public List<ResourceCalculationSheetLineSurrogate> Lines { get; }

        [ProtoMember(2)]
        public ManagedDefinesSurrogate ManagedDefines { get; set; }

        /// <summary>
        /// Starts with an empty list so Lines is not null when the object is built without
        /// arguments.
        /// </summary>
        public ResourceCalculationSheetSurrogate()
        {
            Lines = new List<ResourceCalculationSheetLineSurrogate>();
        }

        public ResourceCalculationSheetSurrogate(List<ResourceCalculationSheetLineSurrogate> lines, ManagedDefinesSurrogate managedDefines)
        {
            this.Lines = lines;
            this.ManagedDefines = managedDefines;
        }

        public static implicit operator ResourceCalculationSheetSurrogate(ResourceCalculationSheet value)
        {
            // Each line is cast to the concrete ResourceCalculationSheetLine before it is
            // converted, so a line of any other IResourceCalculationSheetLine type makes the cast
            // throw InvalidCastException. A null sheet gives a null surrogate.
            return value == null
                ? (ResourceCalculationSheetSurrogate)null
                : new ResourceCalculationSheetSurrogate(value.Lines.Select((Func<IResourceCalculationSheetLine, ResourceCalculationSheetLineSurrogate>)(i => (ResourceCalculationSheetLineSurrogate)(ResourceCalculationSheetLine)i)).ToList(), (ManagedDefinesSurrogate)(ManagedDefines)value.ManagedDefines);
        }

        public static implicit operator ResourceCalculationSheet(ResourceCalculationSheetSurrogate value)
        {
            // Lines must not be null here, because Select throws on a null source. Line order is
            // kept, since the conversion is a Select followed by ToList.
            return value == null
                ? (ResourceCalculationSheet)null
                : new ResourceCalculationSheet(value.Lines.Select<ResourceCalculationSheetLineSurrogate, ResourceCalculationSheetLine>((Func<ResourceCalculationSheetLineSurrogate, ResourceCalculationSheetLine>)(i => (ResourceCalculationSheetLine)i)).ToList(), (IManagedDefines)(ManagedDefines)value.ManagedDefines);
        }
    }
}
