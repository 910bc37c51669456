/*
 * Values for IHandler.Order, one per import stage, spaced ten apart from Bases at zero up to
 * Comparisons at fifty.
 */
namespace Calretec.ExpertEstimation.Import.Handlers
{
    internal static class HandlerOrder
    {
        public const int Bases = 0;
        public const int Resources = 10;
        public const int ScheduleItems = 20;
        public const int CostCodes = 30;
        public const int Activities = 40;
        public const int Comparisons = 50;
    }
}
