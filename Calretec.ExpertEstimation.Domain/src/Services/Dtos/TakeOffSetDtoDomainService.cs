/*
 * Maps take-off sets, take-offs and their lines to DTOs. Sets go straight to DTO constructors,
 * while ToTakeOffDto builds an Id-to-name lookup from the attribute list once and reuses it for
 * every line, so each attribute value on a line carries a display name. Formatting flags and the
 * highlight are grouped into a nested formatting DTO per line.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using TakeOffLineDto = Calretec.ExpertEstimation.WebServices.TakeOff.TakeOffLineDto;


namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class TakeOffSetDtoDomainService : DomainService, ITakeOffSetDtoDomainService
    {
        public TakeOffSetDto ToTakeOffSetDto(ExpertEstimation.Interfaces.ITakeOffSet takeOffSet)
        {
            return new TakeOffSetDto(takeOffSet);
        }

        public TakeOffDto ToTakeOffDto(ExpertEstimation.Interfaces.ITakeOff takeOff, ExpertEstimation.Interfaces.ITakeOffAttributeList attributeList)
        {
            // ToDictionary throws if the attribute list holds two items with the same Id. Lines
            // keep the order of takeOff.Lines.
            IDictionary<System.Guid, string> attributeNamesById = attributeList.Items.ToDictionary(k => k.Id, v => v.Name);
            return new TakeOffDto
                   {
                       Lines = takeOff.Lines.Select(l => ToTakeOffLineDto(l, attributeNamesById)).ToArray(),
                   };
        }

        public TakeOffSetWithAttributesDto ToTakeOffSetWithAttributesDto(ExpertEstimation.Interfaces.ITakeOffSet takeOffSet)
        {
            return new TakeOffSetWithAttributesDto(takeOffSet);
        }

        /// <summary>
        /// Takes the lookup built once in ToTakeOffDto rather than the attribute list, so each name
        /// is found by key instead of a search per value.
        /// </summary>
        private TakeOffLineDto ToTakeOffLineDto(ExpertEstimation.Interfaces.ITakeOffLine line, IDictionary<System.Guid, string> attributesById)
        {
            // Highlight is converted with an explicit SerializableColor cast, the same conversion
            // the schedule report rows use.
            var lineDto = new TakeOffLineDto
                          {
                              Id = line.Id,
                              LineNumber = line.LineNumber,
                              Comment = line.Comment,
                              Formula = line.Formula,
                              Define = line.Define,
                              Unit = line.Unit,
                              Formatting = new ItemFormattingDto
                                           {
                                               IsBold = line.IsBold,
                                               IsUnderlined = line.IsUnderlined,
                                               IsItalics = line.IsItalics,
                                               Highlight = (SerializableColor)line.Highlight,
                                           },
                          };
            var attributes = new List<TakeOffLineAttributeDto>();
            // Attribute values whose Id is not in the lookup are dropped, so the output may hold
            // fewer attributes than the line; the rest keep the enumeration order of
            // AttributeValues.
            foreach (var av in line.AttributeValues)
            {
                if (attributesById.ContainsKey(av.Key))
                {
                    attributes.Add(new TakeOffLineAttributeDto
                                   {
                                       Id = av.Key,
                                       Name = attributesById[av.Key],
                                       Value = av.Value,
                                   });
                }
            }
            lineDto.Attributes = attributes.ToArray();
            return lineDto;
        }
    }
}
