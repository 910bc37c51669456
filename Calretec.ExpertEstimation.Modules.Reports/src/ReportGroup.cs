/*
 * Report groups; All is the only member.
 */
namespace Calretec.ExpertEstimation.Modules.Reports;

public enum ReportGroup
{
    All
}
