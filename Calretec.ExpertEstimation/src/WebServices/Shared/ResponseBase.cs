/*
 * Abstract base for responses that report error and info messages. Subclasses override both lists
 * to attach their own field numbers, and success means there are no error messages.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [ProtoContract]
  [DataContract]
  public abstract class ResponseBase : IResponse
  {
    protected ResponseBase()
    {
      // These assignments go through the overridden setters, so they replace any list set by a
      // subclass property initializer.
      ErrorMessages = new List<ResponseMessage>();
      InfoMessages = new List<ResponseMessage>();
    }
    public abstract List<ResponseMessage> ErrorMessages { get; set; }
    public abstract List<ResponseMessage> InfoMessages { get; set; }
    /// <summary>
    /// Null or empty ErrorMessages counts as success; info messages never affect it.
    /// </summary>
    [ProtoIgnore]
    public bool Success => ErrorMessages.IsNullOrEmpty();
  }
}
