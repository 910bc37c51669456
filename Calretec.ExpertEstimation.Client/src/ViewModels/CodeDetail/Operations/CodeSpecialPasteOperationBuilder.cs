using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;

/// <summary>
/// Turns the rows of a multi-column paste into new codes of one code set, all under the same
/// parent code, and builds the one operation that pastes them.
/// </summary>
public class CodeSpecialPasteOperationBuilder
{
    private readonly Guid _codeSetId;
    private readonly Guid _parentCodeId;
    private readonly PasteCodeOperation.Factory _pasteFactory;

    public CodeSpecialPasteOperationBuilder(Guid codeSetId, Guid parentCodeId, PasteCodeOperation.Factory pasteFactory)
    {
        _codeSetId = codeSetId;
        _parentCodeId = parentCodeId;
        _pasteFactory = pasteFactory;
    }

    /// <summary>
    /// One new standard code from the pasted values of a row (field and text); a quantity that is
    /// no number is left at zero.
    /// </summary>
    public CodeDto GenerateCodeDto(IEnumerable<KeyValuePair<CodeFields, object>> inputs)
    {
        var code = new CodeDto
        {
            Id = Guid.NewGuid(),
            CodeSetId = _codeSetId,
            ParentId = _parentCodeId,
            CodeType = CodeType.Standard
        };

        foreach (var input in inputs ?? Enumerable.Empty<KeyValuePair<CodeFields, object>>())
        {
            var text = input.Value?.ToString();
            switch (input.Key)
            {
                case CodeFields.Name:
                    code.Name = text?.Trim();
                    break;
                case CodeFields.Description:
                    code.Description = text;
                    break;
                case CodeFields.Quantity:
                    if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var quantity))
                    {
                        code.Quantity = quantity;
                    }
                    break;
                case CodeFields.Unit:
                    code.Unit = text;
                    break;
                case CodeFields.LookupValue:
                    code.LookupValue = text;
                    break;
            }
        }

        return code;
    }

    /// <summary>
    /// The operation that pastes the codes; Stop when there is nothing to paste.
    /// </summary>
    public IReversibleOperation GetOperation(Guid lockScope, List<CodeDto> codes)
    {
        if (codes == null || !codes.Any())
        {
            return ReversibleOperationBase.Stop;
        }

        return _pasteFactory(lockScope, _codeSetId, codes);
    }
}
