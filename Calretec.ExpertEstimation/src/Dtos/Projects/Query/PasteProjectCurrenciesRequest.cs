/*
 * Request carrying the currency rows to paste into a project; the list defaults to empty, not
 * null, so a request built without rows still holds a usable list.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [DataContract]
    [ProtoContract]
    public class PasteProjectCurrenciesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<ResourceCurrencyPasteDto> NewProjectCurrencies { get; set; } = new List<ResourceCurrencyPasteDto>();

    }
}
