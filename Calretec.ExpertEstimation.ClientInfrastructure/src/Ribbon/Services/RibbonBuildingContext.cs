/*
 * Holds the state for one ribbon build. It wraps each filtered action entry in a
 * RibbonActionContextElement carrying the lock scope and state context. It also keeps the
 * Category, Page and Group dictionaries that RibbonBuilderService fills, so each enum value maps
 * to a single model instance. Captions and key tips come from RibbonCaptionAttribute and
 * RibbonKeyTipAttribute on the enum values, are cached per value, and fall back to an empty string
 * when the attribute is absent.
 */
using Autofac.Features.Metadata;
using DevExpress.Mvvm.Native;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services
{
    public class RibbonBuildingContext : IRibbonBuildingContext
    {
        /// <summary>
        /// Caches filled on first lookup; they live only as long as this context, which is one
        /// build.
        /// </summary>
        private readonly Dictionary<RibbonGroup, string> _captionByGroup = new Dictionary<RibbonGroup, string>();
        private readonly Dictionary<RibbonPage, string> _captionByPage = new Dictionary<RibbonPage, string>();
        private readonly Dictionary<RibbonCategory, string> _captionByCategory = new Dictionary<RibbonCategory, string>();

        private readonly Dictionary<RibbonGroup, string> _keyTipByGroup = new Dictionary<RibbonGroup, string>();
        private readonly Dictionary<RibbonPage, string> _keyTipByPage = new Dictionary<RibbonPage, string>();
        /// <summary>
        /// Start empty and are filled by the builder's GetOrAdd calls, keyed by the enum value each
        /// model was created for.
        /// </summary>
        public Dictionary<RibbonCategory, Category> Categories { get; } = new Dictionary<RibbonCategory, Category>();
        public Dictionary<RibbonPage, Page> Pages { get; } = new Dictionary<RibbonPage, Page>();
        public Dictionary<RibbonGroup, Group> Groups { get; } = new Dictionary<RibbonGroup, Group>();

        public RibbonBuildingContext(
            IEnumerable<Meta<Lazy < IRibbonAction>, IRibbonActionMetadata>> ribbonActionMetadata, 
            Guid? lockScope,
            IRibbonActionStateContext ribbonActionStateContext)
        {
            // ToList materializes the elements once, so the builder's repeated filtering of
            // Elements, for top-level actions and for each dropdown or split button, sees the same
            // element instances instead of new ones per enumeration.
            Elements = ribbonActionMetadata
                .Select(r => new RibbonActionContextElement(r, lockScope, ribbonActionStateContext))
                .ToList();
        }

        public List<RibbonActionContextElement> Elements { get; } 

        /// <summary>
        /// An enum value without RibbonCaptionAttribute gets an empty caption, and that empty
        /// string is cached like any other.
        /// </summary>
        public string GetCaption(RibbonGroup group)
        {
            return _captionByGroup.GetOrAdd(group,
                () => group.GetAttribute<RibbonCaptionAttribute>()?.Caption ?? string.Empty);
        }

        public string GetCaption(RibbonPage page)
        {
            return _captionByPage.GetOrAdd(page,
                () => page.GetAttribute<RibbonCaptionAttribute>()?.Caption ?? string.Empty);
        }

        public string GetCaption(RibbonCategory category)
        {
            return _captionByCategory.GetOrAdd(category,
                () => category.GetAttribute<RibbonCaptionAttribute>()?.Caption ?? string.Empty);
        }

        /// <summary>
        /// Same caching as the caption lookups; a missing RibbonKeyTipAttribute yields an empty key
        /// tip.
        /// </summary>
        public string GetKeyTip(RibbonGroup group)
        {
            return _keyTipByGroup.GetOrAdd(group,
                () => group.GetAttribute<RibbonKeyTipAttribute>()?.KeyTip ?? string.Empty);
        }

        public string GetKeyTip(RibbonPage page)
        {
            return _keyTipByPage.GetOrAdd(page,
                () => page.GetAttribute<RibbonKeyTipAttribute>()?.KeyTip ?? string.Empty);
        }
    }
}
