/*
 * Converts a take-off set into a clipboard model of plain copies: its name, description, reference
 * name, lines, attribute list and define list. An id-to-name map of the set's take-off attributes
 * is built once and passed to every line, so each attribute value on a line is stored with both
 * the attribute id and its name. The ToClipboardModel overloads are told apart only by parameter
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public class TakeOffSetClipboardDomainService : DomainService, ITakeOffSetClipboardDomainService
    {
        public TakeOffSetClipboardModel ToClipboardModel(ITakeOffSet set)
        {
            var clipModel = new TakeOffSetClipboardModel
            {
                Name = set.Name,
                Description = set.Description,
                ReferenceName = set.ReferenceName,
                TakeOff = ToClipboardModel(set.TakeOff, set.TakeOffAttributeList.Items.ToDictionary(i => i.Id, i => i.Name)),
                TakeOffAttributes = ToClipboardModel(set.TakeOffAttributeList),
                TakeOffDefines = ToClipboardModel(set.TakeOffDefineList)
            };

            return clipModel;
        }

        /// <summary>
        /// Defines are copied as name, description and value only, without any id.
        /// </summary>
        private TakeOffDefineClipboardModel[] ToClipboardModel(ITakeOffDefineList takeOffDefineList)
        {
            return takeOffDefineList.Items.Select(i => new TakeOffDefineClipboardModel
            {
                Name = i.Name,
                Description = i.Description,
                Value = i.Value
            }).ToArray();
        }

        /// <summary>
        /// Attributes keep their ids here, which match the ids stored on each line's attribute
        /// values.
        /// </summary>
        private TakeOffAttributeClipboardModel[] ToClipboardModel(ITakeOffAttributeList takeOffAttributeList)
        {
            return takeOffAttributeList.Items.Select(i => new TakeOffAttributeClipboardModel
            {
                Id = i.Id,
                Description = i.Description,
                Name = i.Name
            }).ToArray();
        }


        private TakeOffClipboardModel ToClipboardModel(IUpdateableTakeOff updateableTakeOff, IDictionary<Guid, string> attributeLookup)
        {
            return new TakeOffClipboardModel
            {
                Lines = updateableTakeOff.Lines.Select(l => ToClipboardModel(l, attributeLookup)).ToList()
            };
        }

        private TakeOffLineClipboardModel ToClipboardModel(ITakeOffLine line, IDictionary<Guid, string> attributeLookup)
        {
            return new TakeOffLineClipboardModel
            {
                LineNumber = line.LineNumber,
                Comment = line.Comment,
                Define = line.Define,
                Formula = line.Formula,
                Attributes = line.AttributeValues.Select(l => ToClipboardModel(l, attributeLookup)).ToArray(),
                IsBold = line.IsBold,
                IsItalics = line.IsItalics,
                IsUnderlined = line.IsUnderlined,
                Highlight = line.Highlight.GetString()
            };
        }

        private TakeOffLineAttributeClipboardModel ToClipboardModel(KeyValuePair<Guid, decimal?> kvp, IDictionary<Guid, string> attributeLookup)
        {

            return new TakeOffLineAttributeClipboardModel
            {
                Id = kvp.Key,
                Value = kvp.Value,
                Name = attributeLookup[kvp.Key]
            };
        }
    }
}
