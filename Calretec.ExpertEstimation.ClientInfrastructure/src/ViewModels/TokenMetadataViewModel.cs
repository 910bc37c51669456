using System.Collections.ObjectModel;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

/// <summary>
/// A token the formula editor offers: a function (with its signature and parameters) or a define
/// (with its value).
/// </summary>
public class TokenMetadataViewModel : PropertyChangedBaseEx
{
    private string _name;
    private string _description;
    private decimal _value;

    protected TokenMetadataViewModel()
    {
        Signature = new SignatureViewModel();
        Parameters = new Collection<ParameterViewModel>();
    }

    public TokenMetadataViewModel(FormulaTokenMetadataDto dto) : this()
    {
        UpdateFromDto(dto);
    }

    public string Name
    {
        get => _name;
        set { if (_name == value) return; _name = value; NotifyOfPropertyChange(); }
    }

    public string Description
    {
        get => _description;
        set { if (_description == value) return; _description = value; NotifyOfPropertyChange(); }
    }

    public decimal Value
    {
        get => _value;
        set { if (_value == value) return; _value = value; NotifyOfPropertyChange(); }
    }

    public DefineType DefineType { get; protected set; }

    public bool IsDefine { get; protected set; }

    public SignatureViewModel Signature { get; protected set; }

    public Collection<ParameterViewModel> Parameters { get; protected set; }

    /// <summary>
    /// Takes the name and description, and the signature and parameters of a function or the
    /// value and kind of a define.
    /// </summary>
    public void UpdateFromDto(FormulaTokenMetadataDto dto)
    {
        Name = dto.Name;
        Description = dto.Description;
        switch (dto)
        {
            case FunctionTokenMetadataDto function:
                IsDefine = false;
                Signature = new SignatureViewModel(function.Signature);
                Parameters = new Collection<ParameterViewModel>(
                    function.Parameters.OrderBy(p => p.Index).Select(p => new ParameterViewModel(p.Name, p.Description, p.Index)).ToList());
                break;
            case DefineTokenMetadataDto define:
                IsDefine = true;
                Value = define.Value;
                DefineType = define.DefineType;
                break;
        }
    }

    public override string ToString() => Name;
}

/// <summary>
/// The parts of a function's signature as shown in the formula editor's tip.
/// </summary>
public class SignatureViewModel
{
    public SignatureViewModel()
    {
        Parts = new Collection<SignaturePartViewModel>();
    }

    public SignatureViewModel(SignatureDto dto) : this()
    {
        foreach (var part in dto?.Parts ?? Enumerable.Empty<SignaturePartDto>())
        {
            Parts.Add(new SignaturePartViewModel(part.Text, part.Index));
        }
    }

    public Collection<SignaturePartViewModel> Parts { get; }

    public override string ToString() => string.Concat(Parts.Select(p => p.Text));
}

/// <summary>
/// A piece of a signature; Index names the parameter it stands for (null for punctuation).
/// </summary>
public class SignaturePartViewModel
{
    public SignaturePartViewModel(string text, int? index)
    {
        Text = text;
        Index = index;
    }

    public string Text { get; }

    public int? Index { get; }
}

/// <summary>
/// One parameter of a function.
/// </summary>
public class ParameterViewModel
{
    public ParameterViewModel(string name, string description, int index)
    {
        Name = name;
        Description = description;
        Index = index;
    }

    public string Name { get; }

    public string Description { get; }

    public int Index { get; }
}
