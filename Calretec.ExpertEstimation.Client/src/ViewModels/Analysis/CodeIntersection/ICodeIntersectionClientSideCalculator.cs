/*
 * Runs a code intersection calculation on the client for the given context.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.CodeIntersection;

public interface ICodeIntersectionClientSideCalculator
{
  void Calculate(CodeIntersectionCalculationContext context);
}
