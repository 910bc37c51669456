/*
 * Converts a project's message list between the domain ProjectMessages aggregate and a
 * protobuf-net contract holding the project id, one surrogate per message and a version, with
 * fields numbered 1 to 3. Going out, each message becomes a surrogate through CloneToSurrogate.
 * Coming back, each surrogate is rebuilt by reflection: the concrete message class is read from
 * the surrogate's Type member, an instance is created, and each non-null surrogate property whose
 * name matches a property on that class is copied across. Null maps to null in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectMessagesSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public List<ProjectMessageSurrogate> Messages { get; }
        
        [ProtoMember(3)]
        public int Version { get; }

        /// <summary>
        /// Starts with an empty list so an instance holding no messages exposes an empty collection
        /// rather than null.
        /// </summary>
        public ProjectMessagesSurrogate()
        {
            Messages = new List<ProjectMessageSurrogate>();
        }

        public ProjectMessagesSurrogate(Guid projectId, List<ProjectMessageSurrogate> messages, int version)
        {
            ProjectId = projectId;
            Messages = messages;
            Version = version;
        }
        
        public static implicit operator ProjectMessagesSurrogate(Entities.ProjectMessagesAggregate.ProjectMessages value)
        {
            return value != null ? new ProjectMessagesSurrogate(value.Id,
                    value.Messages.Select(i => i.CloneToSurrogate()).ToList(), value.Version) : (ProjectMessagesSurrogate) null;
        }

        /// <summary>
        /// The aggregate's constructor receives only the id and the rebuilt messages; Version is
        /// applied afterwards through the object initializer.
        /// </summary>
        public static implicit operator Entities.ProjectMessagesAggregate.ProjectMessages(ProjectMessagesSurrogate value)
        {
            if (value == null) return null;
            
            var messages = new List<ProjectMessage>();

            // Surrogates are rebuilt in list order, so the aggregate keeps the serialized message
            // order.
            messages.AddRange(value.Messages.Select(BuildProjectMessageFromSurrogate));
            
            return new Entities.ProjectMessagesAggregate.ProjectMessages(value.ProjectId, messages){Version = value.Version};
        }

        private static ProjectMessage BuildProjectMessageFromSurrogate(ProjectMessageSurrogate projectMessageSurrogate)
        {
            // The surrogate's Type member records which concrete message class to create; the cast
            // turns it back into a SerializableType whose Type gives that class.
            var projectMessageType = (SerializableType)projectMessageSurrogate.Type;
            // CreateInstance needs a public parameterless constructor on that class and throws
            // otherwise.
            var projectMessage = Activator.CreateInstance(projectMessageType.Type);
            
            var destinationTypeProperties = projectMessageType.Type.GetProperties()
                .ToDictionaryWithCapacity(i => i.Name, i => i);
            
            // Properties are read from the surrogate's runtime type, so members declared on
            // derived surrogate classes are included.
            var sourceNonSystemTypeProperties = projectMessageSurrogate.GetType().GetProperties()
                .ToDictionaryWithCapacity(i => i.Name, i => i);
           
            foreach (var sourceNonSystemTypeProperty in sourceNonSystemTypeProperties)
            {
                var propertyValue = sourceNonSystemTypeProperty.Value.GetValue(projectMessageSurrogate);
                
                // Skip serialized ProjectMessage Type and null property values
                if (sourceNonSystemTypeProperty.Value.PropertyType == typeof(SerializableTypeSurrogate)
                    || propertyValue == null)
                    continue;
            
                // Matching is by exact property name only. A source property with no same-named
                // destination is dropped silently, and a destination property with no source, or
                // whose source was null, keeps the value the new instance started with. SetValue
                // throws if the matched property has no setter or the value can't be assigned to
                // its type.
                if (destinationTypeProperties.TryGetValue(sourceNonSystemTypeProperty.Key, out var messageProperty))
                {
                    messageProperty.SetValue(projectMessage, propertyValue);
                }
            }
           // The cast throws InvalidCastException if the created class does not derive from
           // ProjectMessage.
           return (ProjectMessage)projectMessage;
        }
    }
}
