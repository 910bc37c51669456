/*
 * Converts a cost schedule clipboard item between its direct and overhead forms. It copies each
 * public property of the shared CostScheduleItemClipboardModel type from the source to a new
 * target through reflection. Properties that exist only on one subtype are not copied, so the
 * target keeps its own defaults for them.
 */
using System;
using System.Reflection;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ClipboardModelMappingExtension
    {
        public static DirectCostScheduleItemClipboardModel ToDirectItemClipboardModel(this OverheadCostScheduleItemClipboardModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            var result = new DirectCostScheduleItemClipboardModel();

            typeof(CostScheduleItemClipboardModel).GetProperties().ForEach(property =>
            {
                // GetValue returns reference-typed values as they are, so such properties end up
                // shared between the source and the result.
                var value = property.GetValue(model);
                property.SetValue(result, value);
            });

            return result;
        }
        public static OverheadCostScheduleItemClipboardModel ToOverheadItemClipboardModel(this DirectCostScheduleItemClipboardModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            var result = new OverheadCostScheduleItemClipboardModel();

            typeof(CostScheduleItemClipboardModel).GetProperties().ForEach(property =>
            {
                var value = property.GetValue(model);
                property.SetValue(result, value);
            });

            return result;
        }
    }
}
