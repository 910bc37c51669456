/*
 * Converts the setting for one formatting element to and from a protobuf-net contract. The setting
 * holds the element, whether it overrides user settings, and its colour, and null maps to null in
 * both directions.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;

#pragma warning disable RECS0165
namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectFormattingElementSurrogate
    {
        public ProjectFormattingElementSurrogate()
        { }

        public ProjectFormattingElementSurrogate(FormattingElement element, bool overrideUserSettings, NullableColorSurrogate colour)
        {
            Element = element;
            OverrideUserSettings = overrideUserSettings;
            Colour = colour;
        }

        [ProtoMember(1)]
        public FormattingElement Element { get; }
        [ProtoMember(2)]
        public bool OverrideUserSettings { get; }
        /// <summary>
        /// The colour is stored as a NullableColorSurrogate, so it is written through that type's
        /// own contract and not as a raw value.
        /// </summary>
        [ProtoMember(3)]
        public NullableColorSurrogate Colour { get; }

        public static implicit operator ProjectFormattingElementSurrogate(ProjectFormattingElement value)
        {
            // value.Colour is passed straight to the NullableColorSurrogate parameter, so any
            // conversion that is needed happens at this call.
            return value == null ? null : new ProjectFormattingElementSurrogate(value.Element, value.OverrideUserSettings, value.Colour);
        }

        public static implicit operator ProjectFormattingElement(ProjectFormattingElementSurrogate value)
        {
            return value == null ? null : new ProjectFormattingElement(value.Element, value.OverrideUserSettings, value.Colour);
        }
    }
