/*
 * Converts clipboard models of take-offs, defines and attributes into new domain objects with
 * fresh ids. Attributes and lines are linked through a caller-owned dictionary from old to new
 * attribute id. Attribute conversion fills that dictionary, and line conversion reads from it. So
 * the attribute sequence must be enumerated before lines are converted, because the entries appear
 * only during that enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class TakeOffCreateDomainService : DomainService, ITakeOffCreateDomainService
    {
        /// <summary>
        /// The line sequence is lazy and is enumerated only when TakeOff consumes it.
        /// </summary>
        public IUpdateableTakeOff FromClipboardModel(TakeOffClipboardModel takeOff, Dictionary<Guid, Guid> attributeIdMapping)
        {
            return new TakeOff(FromLines(takeOff.Lines, attributeIdMapping));
        }

        private IEnumerable<ITakeOffLine> FromLines(IList<TakeOffLineClipboardModel> lines, Dictionary<Guid, Guid> attributeIdMapping)
        {
            return lines.Select(l => FromLine(l, attributeIdMapping));
        }

        private ITakeOffLine FromLine(TakeOffLineClipboardModel line, Dictionary<Guid, Guid> attributeIdMapping)
        {
            // Each pasted line gets a new id. Its attribute values are re-keyed through the
            // mapping, and an attribute id that has not been mapped makes the Dictionary indexer
            // throw KeyNotFoundException.
            return new TakeOffLine(Guid.NewGuid(),
                line.LineNumber,
                line.Comment,
                line.Formula,
                line.Define,
                line.Unit,
                line.Attributes.ToDictionary(i => attributeIdMapping[i.Id], i => i.Value),
                line.IsBold,
                line.IsUnderlined,
                line.IsItalics,
                line.Highlight.GetColor());
        }

        public TakeOffDefineList FromClipboardModel(TakeOffDefineClipboardModel[] takeOffDefineClipboardModel)
        {
            return new TakeOffDefineList(FromDefines(takeOffDefineClipboardModel));
        }

        private IEnumerable<TakeOffDefine> FromDefines(TakeOffDefineClipboardModel[] takeOffDefineClipboardModel)
        {
            return takeOffDefineClipboardModel.Select(FromDefine);
        }

        private TakeOffDefine FromDefine(TakeOffDefineClipboardModel define)
        {
            // Defines carry no ids, so they are copied field by field with no mapping.
            return new TakeOffDefine(define.Name, define.Description, define.Value);
        }

        public TakeOffAttributeList FromClipboardModel(TakeOffAttributeClipboardModel[] takeOffAttributeClipboardModel, Dictionary<Guid, Guid> idMapping)
        {
            // Lazy Select: FromAttribute, and so each mapping entry, runs only when the sequence
            // is enumerated.
            var models = takeOffAttributeClipboardModel.Select(i => { return FromAttribute(i, idMapping); });

            return new TakeOffAttributeList(Guid.NewGuid(), models);
        }

        private TakeOffAttribute FromAttribute(TakeOffAttributeClipboardModel attribute, Dictionary<Guid, Guid> idMapping)
        {
            var id = Guid.NewGuid();

            // The indexer overwrites, so if two models share an old id, the later one's new id
            // wins for lines.
            idMapping[attribute.Id] = id;

            return new TakeOffAttribute(attribute.Name, attribute.Description, attribute.SortOrder)
            {
                Id = id
            };
        }
    }
}
