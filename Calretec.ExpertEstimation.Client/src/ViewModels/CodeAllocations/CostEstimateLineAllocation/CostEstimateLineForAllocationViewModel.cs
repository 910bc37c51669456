using System;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation
{
    /// <summary>
    /// One cost estimate line as a row of a code allocation grid: the line with its calculated
    /// result, the resource it uses, and the code of the code set it is allocated to (null when
    /// unallocated). The resource's and the matrix template's own codes are kept for display.
    /// </summary>
    public class CostEstimateLineForAllocationViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        private readonly ICodeProvider _codeProvider;
        private readonly IResourceProvider _resourceProvider;
        private CodeLookupItemViewModel _code;

        public CostEstimateLineForAllocationViewModel(ICodeProvider codeProvider,
            ICostEstimateLineDataModel costEstimateLineDto, CostEstimateLineResultDto costEstimateLineResultDto,
            CodeLookupItemViewModel code, IResourceProvider resourceProvider, ResourceModel resourceModel,
            Guid codeSetId, CodeDataModel resourceCode = null, CodeDataModel matrixTemplateCode = null)
        {
            _codeProvider = codeProvider;
            _resourceProvider = resourceProvider;
            Model = costEstimateLineDto;
            Result = costEstimateLineResultDto;
            _code = code;
            Resource = resourceModel;
            CodeSetId = codeSetId;
            ResourceCode = resourceCode;
            MatrixTemplateCode = matrixTemplateCode;
        }

        public ICostEstimateLineDataModel Model { get; }

        public CostEstimateLineResultDto Result { get; }

        public Guid Id => Model.Id;

        public Guid CodeSetId { get; }

        public ResourceModel Resource { get; }

        public CodeDataModel ResourceCode { get; }

        public CodeDataModel MatrixTemplateCode { get; }

        public CodeLookupItemViewModel Code
        {
            get => _code;
            set
            {
                _code = value;
                NotifyOfPropertyChange();
            }
        }
    }
}
