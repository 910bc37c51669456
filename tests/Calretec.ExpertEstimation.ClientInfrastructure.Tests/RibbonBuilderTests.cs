/*
 * Builds a ribbon from one hand-made registration and checks where the action ends up. The owner
 * class and the action share one view id string: ViewId on the owner and RibbonOwnerViewId on the
 * action. The metadata class reads the group and order from the action's RibbonGroup attribute,
 * then the page from an attribute on the group value and the category from an attribute on the
 * page value. The builder gets a factory for each item kind and model, plus a usage log that does
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.InterApp.UsageReporting;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
    /// <summary>
    /// This string must match the action's RibbonOwnerViewId for the action to go on this owner's
    /// ribbon.
    /// </summary>
    [ViewId("6F1B2C3D-0000-4000-8000-000000000001")]
    public class RibbonTestOwner
    {
    }

    /// <summary>
    /// Places the action in HomeGeneral at order 1 with the caption "Open Project".
    /// </summary>
    [RibbonOwnerViewId("6F1B2C3D-0000-4000-8000-000000000001")]
    [RibbonGroup(RibbonGroup.HomeGeneral, 1)]
    [RibbonCaption("Open Project")]
    public class OpenProjectTestAction : IButtonAction
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Always enabled.
        /// </summary>
        public bool CanExecute => true;
    }

    /// <summary>
    /// The registration metadata a module reads from an action's attributes (page and category come
    /// from the attributes on the group and page enum values).
    /// </summary>
    public class RibbonTestActionMetadata : IRibbonActionMetadata
    {
        /// <summary>
        /// Each of the action's RibbonGroup, RibbonCaption and RibbonOwnerViewId attributes must be
        /// present; if one is missing, a NullReferenceException is thrown here.
        /// </summary>
        public RibbonTestActionMetadata(Type type)
        {
            var group = type.GetCustomAttribute<RibbonGroupAttribute>();
            Group = group.RibbonGroup;
            Order = group.Order;
            // The page is read from the group value's attribute and the category from the page
            // value's, so an action declares only its group.
            Page = Group.GetAttribute<RibbonPageAttribute>().RibbonPage;
            Category = Page.GetAttribute<RibbonCategoryAttribute>().RibbonCategory;
            Caption = type.GetCustomAttribute<RibbonCaptionAttribute>().Caption;
            Owner = type.GetCustomAttribute<RibbonOwnerViewIdAttribute>().OwnerViewId;
        }

        public int Order { get; }
        public string Caption { get; }
        /// <summary>
        /// The remaining members are fixed: no glyph, key tip, shortcut or parent, a small icon,
        /// and shown as a normal ribbon button only.
        /// </summary>
        public string Glyph => string.Empty;
        public string KeyTip => string.Empty;
        public RibbonGroup Group { get; }
        public RibbonPage Page { get; }
        public RibbonCategory Category { get; }
        public Guid Owner { get; }
        public Type ParentRibbonAction => null;
        public bool IsDynamicRibbonAction => false;
        public string Shortcut => string.Empty;
        public IconSize? IconSizes => IconSize.Small;
        public bool? AppearsOnContextMenu => false;
        public bool? OnlyAppearsOnContextMenu => false;
        public bool? InvisibleAction => false;
        public bool? ForTestingOnly => false;
    }

    /// <summary>
    /// Discards usage entries so that building the ribbon records nothing.
    /// </summary>
    public class NoUsageLog : IUsageLog
    {
        public void LogUsage(string appFunction, string action)
        {
        }
    }

    public class RibbonBuilderTests
    {
        [Fact]
        public void BuilderPlacesAttributedActionOnItsPageAndGroup()
        {
            // Pairs a lazily created action with its metadata, in the form Autofac gives to
            // metadata registrations.
            var registration = new Meta<Lazy<IRibbonAction>, IRibbonActionMetadata>(
                new Lazy<IRibbonAction>(() => new OpenProjectTestAction()),
                new RibbonTestActionMetadata(typeof(OpenProjectTestAction)));
            // One factory for each item kind and ribbon model, passed in the order the constructor
            // expects them.
            var builder = new RibbonBuilderService(new[] { registration },
                e => new ButtonItem(e), e => new ButtonWithDescriptionItem(e), e => new CheckItem(e),
                (caption, category) => new Category(caption, category), (caption, page, keyTip) => new Page(caption, page, keyTip),
                (caption, group) => new Group(caption, group), (e, children) => new DropDownItem(e, children),
                e => new BarEditItem(e), (e, children) => new SplitButtonItem(e, children), e => new ColorEditButtonItem(e),
                e => new SplitterItem(e), new NoUsageLog());

            // The owner is matched through its ViewId attribute.
            var result = builder.BuildRibbon(new RibbonTestOwner(), null);

            // A single category, Default, with a single page, Home ("Home", key tip "H"), which is
            // selected because it is the only page.
            var category = Assert.Single(result.Categories);
            Assert.Equal(RibbonCategory.Default, category.RibbonCategory);
            var page = Assert.Single(category.Pages);
            Assert.Equal(RibbonPage.Home, page.RibbonPage);
            Assert.Equal("Home", page.Caption);
            Assert.Equal("H", page.KeyTip);
            Assert.True(page.IsSelected);
            var group = Assert.Single(page.Groups);
            Assert.Equal(RibbonGroup.HomeGeneral, group.RibbonGroup);
            Assert.Equal("General", group.Caption);
            // The button wraps the created action and has a command built for it.
            var item = Assert.IsType<ButtonItem>(Assert.Single(group.Items));
            Assert.Equal("Open Project", item.Caption);
            Assert.IsType<OpenProjectTestAction>(item.Action);
            Assert.NotNull(item.Command);
        }
    }
}
