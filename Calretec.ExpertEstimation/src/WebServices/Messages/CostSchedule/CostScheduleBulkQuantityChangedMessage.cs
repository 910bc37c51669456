using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

[DataContract]
[ProtoContract]
public sealed class CostScheduleBulkQuantityChangedMessage
   : ProjectScopedMessage
{
   public CostScheduleBulkQuantityChangedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// The quantities and the eligibility flag are set after construction through the public
   /// setters.
   /// </summary>
   public CostScheduleBulkQuantityChangedMessage(Guid projectId) : base(projectId)
   {
   }

   /// <summary>
   /// The keys of the dictionary are direct cost schedule ids. 
   /// </summary>
   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public Dictionary<Guid, decimal?> ItemQuantityPair { get; set; } = new Dictionary<Guid, decimal?>();

   /// <summary>
   /// Indicates if there are any Cost Estimate Lines that cannot have their quantity bulk updated
   /// because they are linked to direct hours. 
   /// </summary>
   [DataMember]
   [ProtoMember(2)]
   public bool IneligibleCostEstimateLinesExist { get; set; }
}
