/*
 * Describes how one formatting element is shown in a project: which element it is, whether it
 * overrides the user's own settings, and an optional colour. Every member is read-only once the
 * object is constructed.
 */
using System.Windows.Media;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Exceptions;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectFormattingElementSurrogate))]
    public class ProjectFormattingElement : IGetPersisted
    {
        public FormattingElement Element { get; }
        public bool OverrideUserSettings { get; }
        /// <summary>
        /// Null means the project sets no colour; Color is the WPF System.Windows.Media type.
        /// </summary>
        private readonly Color? _colour;
        public Color? Colour
        {
            get { return _colour; }
        }

        /// <summary>
        /// Leaves Element at the enum's default value, OverrideUserSettings false, and no colour.
        /// </summary>
        public ProjectFormattingElement()
        {
            // required for serialization
        }
        /// <summary>
        /// Names the element only, with no override and no colour.
        /// </summary>
        public ProjectFormattingElement(FormattingElement element)
        {
            Element = element;
            OverrideUserSettings = false;
            _colour = null;
        }

        [JsonConstructor]
        public ProjectFormattingElement(FormattingElement element, bool overrideUserSettings, Color? colour)
        {
            Element = element;
            OverrideUserSettings = overrideUserSettings;
            _colour = colour;
        }
    }
}
