/*
 * Converts one project's set of calculation templates, together with its version counter, to and
 * from a protobuf-net contract. Each template is converted through the single-template surrogate.
 * The domain Id travels as ProjectId.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceCalculationTemplatesSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        
        [ProtoMember(2)]
        public List<ResourceCalculationTemplateSurrogate> Items { get; }
        
        [ProtoMember(3)]
        public int Version { get; }
        
        /// <summary>
        /// Starts with an empty Items list so the property is not null for an object built without
        /// arguments.
        /// </summary>
        public ResourceCalculationTemplatesSurrogate()
        {
            Items = new List<ResourceCalculationTemplateSurrogate>();
        }

        public ResourceCalculationTemplatesSurrogate(Guid projectId, List<ResourceCalculationTemplateSurrogate> items, int version)
        {
            this.ProjectId = projectId;
            this.Items = items;
            this.Version = version;
        }

        public static implicit operator ResourceCalculationTemplatesSurrogate(ResourceCalculationTemplates value)
        {
            // Each item is cast to the concrete ResourceCalculationTemplate before conversion, so
            // any other IResourceCalculationTemplate implementation makes the cast throw. List
            // order is kept by Select and ToList.
            return value == null
                ? (ResourceCalculationTemplatesSurrogate)null
                : new ResourceCalculationTemplatesSurrogate(value.Id, value.Items.Select<IResourceCalculationTemplate, ResourceCalculationTemplateSurrogate>((Func<IResourceCalculationTemplate, ResourceCalculationTemplateSurrogate>)(i => (ResourceCalculationTemplateSurrogate)(ResourceCalculationTemplate)i)).ToList(), value.Version);
        }

        public static implicit operator ResourceCalculationTemplates(ResourceCalculationTemplatesSurrogate value)
        {
            // The constructor call takes no version, so Version is assigned through the
            // initializer. This makes the restored collection report the stored version.
            return value == null
                ? (ResourceCalculationTemplates)null
                : new ResourceCalculationTemplates(value.ProjectId, (IEnumerable<ResourceCalculationTemplate>)value.Items.Select<ResourceCalculationTemplateSurrogate, ResourceCalculationTemplate>((Func<ResourceCalculationTemplateSurrogate, ResourceCalculationTemplate>)(i => (ResourceCalculationTemplate)i)).ToList<ResourceCalculationTemplate>())
                       {
                           Version = value.Version
                       };
        }
    }
}
