/*
 * Keeps attachments in a dictionary keyed by their Id, so every operation works by Id within this
 * object alone and nothing outlives it. Dispose has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Infrastructure
{
  public class InMemoryAttachmentSession : IAttachmentSession
  {
    private readonly Dictionary<Guid, Attachment> _attachments = new Dictionary<Guid, Attachment>();

    public void Dispose() { }

    public bool Exists(Guid id)
    {
      return _attachments.ContainsKey(id);
    }

    public Attachment Load(Guid id)
    {
      return _attachments.GetValueOrDefault(id);
    }

    public Attachment[] LoadAllMetadata()
    {
      return _attachments.Values.ToArray();
    }

    public void Add(Attachment attachment)
    {
      // Dictionary.Add throws ArgumentException when an attachment with the same Id is already
      // stored.
      _attachments.Add(attachment.Id, attachment);
    }

    public bool Update(Attachment attachment)
    {
      if (!_attachments.ContainsKey(attachment.Id))
      {
        return false;
      }

      _attachments[attachment.Id] = attachment;
      return true;
    }

    public bool Update(Guid id, byte[] data)
    {
      // TryGetValue finds and fetches the stored attachment in one lookup; an unknown Id returns
      // false.
      if (!_attachments.TryGetValue(id, out var attachment))
      {
        return false;
      }

      // Sets Data on the stored attachment object itself instead of replacing the dictionary
      // entry.
      attachment.Data = data;
      return true;
    }

    public bool Delete(Guid id)
    {
      if (!_attachments.ContainsKey(id))
      {
        return false;
      }

      _attachments.Remove(id);
      return true;
    }
  }
}
