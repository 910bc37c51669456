/*
 * Maps a take-off, its define list and its attribute list to plain re-insert models, and rebuilds
 * domain objects from those models. Each To method walks the items of one part and copies them
 * field by field through a private helper. Each From method reverses that copy by constructing new
 * TakeOff, TakeOffLine, TakeOffDefine, TakeOffAttribute and list instances. The service holds no
 * state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
  public class TakeOffReinsertDomainService :
    DomainService,
    ITakeOffReinsertDomainService
  {
    public TakeOffReinsertModel ToReinsertModel(ITakeOff takeOff)
    {
      // ToList materializes the lines now, so the model is a fixed snapshot of the take-off at
      // this call.
      return new TakeOffReinsertModel
      {
        Lines = takeOff.Lines.Select(ToReInsertModel).ToList()
      };
    }

    private TakeOffLineReinsertModel ToReInsertModel(ITakeOffLine takeOffLine)
    {
      return new TakeOffLineReinsertModel
      {
        Id = takeOffLine.Id,
        LineNumber = takeOffLine.LineNumber,
        Comment = takeOffLine.Comment,
        Formula = takeOffLine.Formula,
        Define = takeOffLine.Define,
        Unit = takeOffLine.Unit,
        Attributes = takeOffLine.AttributeValues.Select(av =>
          new TakeOffLineAttributeDto
          {
            Id = av.Key,
            Value = av.Value,
          }).ToArray(),
        Formatting = new ItemFormattingDto
        {
          IsBold = takeOffLine.IsBold,
          IsItalics = takeOffLine.IsItalics,
          IsUnderlined = takeOffLine.IsUnderlined,
          Highlight = (SerializableColor)takeOffLine.Highlight
        }
      };
    }

    public IUpdateableTakeOff FromReinsertModel(TakeOffReinsertModel takeOff)
    {
      // The lines are handed over as a lazy sequence, so each TakeOffLine is built only when that
      // sequence is enumerated.
      return new TakeOff(FromReInsertLines(takeOff.Lines));
    }

    public TakeOffDefineListReinsertModel DefineListToReInsertModel(
      ITakeOffDefineList takeOffDefines)
    {
      return new TakeOffDefineListReinsertModel
      {
        Defines = takeOffDefines.Items.Select(ToDefineReInsertModel).ToArray()
      };
    }

    private TakeOffDefineReinsertModel ToDefineReInsertModel(ITakeOffDefine takeOffDefine)
    {
      return new TakeOffDefineReinsertModel
      {
        Name = takeOffDefine.Name,
        Description = takeOffDefine.Description,
        Value = takeOffDefine.Value
      };
    }

    public TakeOffDefineList DefineListFromReinsertModel(
      TakeOffDefineListReinsertModel takeOffDefineList)
    {
      return new TakeOffDefineList(takeOffDefineList.Defines.Select(FromDefineReInsertModel));
    }

    public TakeOffAttributeList AttributeListFromReinsertModel(
      TakeOffAttributeListReinsertModel takeOffAttributeList)
    {
      // The list gets a fresh Guid on every call, so a rebuilt attribute list never keeps an
      // earlier list id. Each attribute inside it still keeps its own Id.
      return new TakeOffAttributeList(Guid.NewGuid(), takeOffAttributeList.Attributes.Select(FromAttributeReInsertModel));
    }

    public TakeOffAttributeListReinsertModel AttributeListToReinsertModel(
      ITakeOffAttributeList takeOffAttributeList)
    {
      return new TakeOffAttributeListReinsertModel
      {
        Attributes = takeOffAttributeList.Items.Select(ToAttributeListReInsertModel).ToArray()
      };
    }

    private TakeOffAttributeReinsertModel ToAttributeListReInsertModel(
      ITakeOffAttribute attribute)
    {
      return new TakeOffAttributeReinsertModel
      {
        Id = attribute.Id,
        Name = attribute.Name,
        Description = attribute.Description,
        SortOrder = attribute.SortOrder,
      };
    }

    private TakeOffAttribute FromAttributeReInsertModel(
      TakeOffAttributeReinsertModel attribute)
    {
      // The Id is set after construction through the initializer, so the rebuilt attribute keeps
      // its original identity.
      return new TakeOffAttribute(attribute.Name, attribute.Description, attribute.SortOrder)
      {
        Id = attribute.Id
      };
    }

    private TakeOffDefine FromDefineReInsertModel(
      TakeOffDefineReinsertModel takeOffDefine)
    {
      // Defines carry no id, so only name, description and value are copied back.
      return new TakeOffDefine(takeOffDefine.Name, takeOffDefine.Description, takeOffDefine.Value);
    }

    private IEnumerable<ITakeOffLine> FromReInsertLines(
      IEnumerable<TakeOffLineReinsertModel> lines)
    {
      return lines.Select(FromReInsertLine);
    }

    private ITakeOffLine FromReInsertLine(TakeOffLineReinsertModel line)
    {
      // ToDictionary throws ArgumentException if two attributes share an Id. The constructor takes
      // underline before italics, which differs from the DTO's property order, so the arguments
      // must stay in this sequence.
      return new TakeOffLine(line.Id, line.LineNumber, line.Comment, line.Formula, line.Define, line.Unit, line.Attributes.ToDictionary(a => a.Id, a => a.Value), line.Formatting.IsBold, line.Formatting.IsUnderlined, line.Formatting.IsItalics, line.Formatting.Highlight);
    }
  }
}
