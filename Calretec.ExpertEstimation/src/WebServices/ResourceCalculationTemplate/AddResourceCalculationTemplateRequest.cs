/*
 * A request with no data members that implements IRequest and IRequestResponse. It serializes as
 * an empty protobuf message, so its type alone tells it apart.
 */
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class AddResourceCalculationTemplateRequest : IRequest, IRequestResponse
	{

		public AddResourceCalculationTemplateRequest()
		{
			
		}

	}
}
