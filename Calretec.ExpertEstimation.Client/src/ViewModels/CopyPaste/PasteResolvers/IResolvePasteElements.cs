namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste.PasteResolvers;

/// <summary>
/// Marks a service that resolves one kind of pasted element (global defines, take-off sets,
/// resources) before the paste request is sent.
/// </summary>
public interface IResolvePasteElements
{
}
