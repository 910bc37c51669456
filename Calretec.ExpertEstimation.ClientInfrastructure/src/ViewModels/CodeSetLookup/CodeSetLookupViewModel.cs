using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.CodeSetLookup
{
    /// <summary>
    /// The code sets of the open project for a lookup, read from the server when created, in name
    /// order.
    /// </summary>
    public class CodeSetLookupViewModel : PropertyChangedBaseEx
    {
        public CodeSetLookupViewModel(ICodeSetQueryService codeSetQueryService)
        {
            var response = codeSetQueryService.GetCodeSets(new GetAllCodeSetsRequest());
            Items = new BindableCollection<CodeSetDto>(response.CodeSets.OrderBy(c => c.Name));
        }

        public BindableCollection<CodeSetDto> Items { get; }

        public delegate CodeSetLookupViewModel Factory();
    }
}
