/*
 * Report options for which cost estimates to show. All is listed first, so it is the default value
 * of zero.
 */
namespace Calretec.ExpertEstimation.Dtos.Reports;

public enum CostEstimatesToShow
{
    All,
    AllExceptExcluded,
    Summary,
    None,
}
