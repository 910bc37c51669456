/*
 * Registers surrogate types on protobuf-net's default runtime model, so that DateTimeOffset and
 * the calculated-entity types are written and read through their surrogate classes. For the
 * surrogates to take effect, Init has to run before any of these types goes through that model.
 * The public static flag makes repeat calls return at once.
 */
using System;
using ProtoBuf.Meta;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Serialization
{
    public static class ClientProtobufInit
    {
        /// <summary>
        /// Set by Init. Because it is public, code that sets it to true first makes Init skip every
        /// registration.
        /// </summary>
        public static bool ClientInitialised;

        public static void Init()
        {
            if (ClientInitialised)
                return;

            ClientInitialised = true;
            // Passing false to Add skips protobuf-net's default attribute-based setup of
            // DateTimeOffset, so the surrogate alone defines its wire shape.
            RuntimeTypeModel.Default.Add(typeof(DateTimeOffset), false).SetSurrogate(typeof(DateTimeOffsetSurrogate));
            // The calculated entities that DTOs carry (ResourceDto's results, project results) go
            // over the wire through their surrogates.
            RuntimeTypeModel.Default.Add(typeof(ResourceUsage), false).SetSurrogate(typeof(ResourceUsageSurrogate));
            RuntimeTypeModel.Default.Add(typeof(MatrixItemUsage), false).SetSurrogate(typeof(MatrixItemUsageSurrogate));
            RuntimeTypeModel.Default.Add(typeof(ProjectEstimatedCosts), false).SetSurrogate(typeof(ProjectEstimatedCostsSurrogate));
            RuntimeTypeModel.Default.Add(typeof(ProjectMarginResults), false).SetSurrogate(typeof(ProjectMarginResultsSurrogate));
            RuntimeTypeModel.Default.Add(typeof(ResourceTypeMarginCalculationResult), false).SetSurrogate(typeof(ResourceTypeMarginCalculationResultSurrogate));
            RuntimeTypeModel.Default.Add(typeof(SpecificMarginCalculationResult), false).SetSurrogate(typeof(SpecificMarginCalculationResultSurrogate));
        }
    }
}
