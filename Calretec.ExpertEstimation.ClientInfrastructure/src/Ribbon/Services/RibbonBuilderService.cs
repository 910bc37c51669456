/*
 * Builds the ribbon model for a view-model owner. It reads the ViewIdAttribute on the owner's
 * runtime type, keeps the registered actions whose metadata names that view id, and wraps them in
 * a fresh RibbonBuildingContext. For each top-level action it copies the owner's lock scope,
 * parent lock scope and lock record id onto the action. It then finds or creates the action's
 * group, which on first use also creates the page and category, and builds an item through the
 * factory matching the action's interface. Dropdown and split buttons build their children
 * recursively, every built item is recorded in the result, and only categories with items are
 * returned.
 */
using Autofac.Features.Metadata;
using DevExpress.Mvvm.Native;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.InterApp.UsageReporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services
{
    public class RibbonBuilderService : IRibbonBuilderService
    {
        /// <summary>
        /// Each registered action paired with its metadata; the filter in BuildRibbon reads only
        /// Metadata, so filtering never touches the Lazy values.
        /// </summary>
        private readonly IEnumerable<Meta<Lazy<IRibbonAction>, IRibbonActionMetadata>> _ribbonActions;
        private readonly RibbonModels.ButtonItem.Factory _buttonItemFactory;
        private readonly RibbonModels.ButtonWithDescriptionItem.Factory _buttonWithDescriptionItemFactory;
        private readonly RibbonModels.CheckItem.Factory _checkItemFactory;
        private readonly RibbonModels.Category.Factory _categoryFactory;
        private readonly RibbonModels.Page.Factory _pageFactory;
        private readonly RibbonModels.Group.Factory _groupFactory;
        private readonly RibbonModels.DropDownItem.Factory _dropDownItemFactory;
        private readonly RibbonModels.BarEditItem.Factory _barEditItemFactory;
        private readonly RibbonModels.SplitButtonItem.Factory _splitButtonFactory;
        private readonly RibbonModels.ColorEditButtonItem.Factory _colorEditButtonItemFactory;
        private readonly RibbonModels.SplitterItem.Factory _itemSplitterItemFactory;
        private readonly IUsageLog _usageLog;

        public RibbonBuilderService(
            IEnumerable<Meta<Lazy<IRibbonAction>, IRibbonActionMetadata>> ribbonActions, 
            RibbonModels.ButtonItem.Factory buttonItemFactory, 
            RibbonModels.ButtonWithDescriptionItem.Factory buttonWithDescriptionItemFactory,
            RibbonModels.CheckItem.Factory checkItemFactory,
            RibbonModels.Category.Factory categoryFactory, 
            RibbonModels.Page.Factory pageFactory,
            RibbonModels.Group.Factory groupFactory, 
            RibbonModels.DropDownItem.Factory dropDownItemFactory, 
            RibbonModels.BarEditItem.Factory barEditItemFactory, 
            RibbonModels.SplitButtonItem.Factory splitButtonFactory, 
            RibbonModels.ColorEditButtonItem.Factory colorEditButtonItemFactory, 
            RibbonModels.SplitterItem.Factory itemSplitterItemFactory,
            IUsageLog usageLog)
        {
            _ribbonActions = ribbonActions;
            _buttonItemFactory = buttonItemFactory;
            _buttonWithDescriptionItemFactory = buttonWithDescriptionItemFactory;
            _checkItemFactory = checkItemFactory;
            _categoryFactory = categoryFactory;
            _pageFactory = pageFactory;
            _groupFactory = groupFactory;
            _dropDownItemFactory = dropDownItemFactory;
            _barEditItemFactory = barEditItemFactory;
            _splitButtonFactory = splitButtonFactory;
            _colorEditButtonItemFactory = colorEditButtonItemFactory;
            _itemSplitterItemFactory = itemSplitterItemFactory;
            _usageLog = usageLog;
        }

        /// <summary>
        /// The owner must be non-null, since its runtime type is read first; an owner without
        /// ViewIdAttribute gets an empty result with no categories or items.
        /// </summary>
        public IRibbonBuilderResult BuildRibbon(object owner, IRibbonActionStateContext ribbonActionStateContext)
        {
            var result = new RibbonBuilderResult();
            
            var ownerViewId = ((Type)owner.GetType()).GetCustomAttribute<ViewIdAttribute>();

            if (ownerViewId == null)
            {
                return result;
            }
            
            // Each of these is null when the owner lacks that interface, and the matching
            // propagation step in the loop is then skipped.
            var ownerComplexViewId = owner as IHaveLockScope;
            var ownerParentComplexViewId = owner as IHaveAParentLockScope;
            var ownerItemId = owner as ExpertEstimation.Interfaces.IHaveALockRecordId;

            // With isDebug false, the filter below drops every action whose metadata sets
            // ForTestingOnly.
            var isDebug = false;

            // filter down to the ribbon actions for this view model
            var thisViewModelsRibbonActions = _ribbonActions.Where(r =>
                r.Metadata.Owner == ownerViewId.ViewId && !r.Metadata.IsDynamicRibbonAction
                && (isDebug || r.Metadata.ForTestingOnly == false));

            // The lock scope reaches the elements only when the owner implements IHaveLockScope;
            // otherwise null is passed.
            var ribbonBuildingContext = new RibbonBuildingContext(thisViewModelsRibbonActions, ownerComplexViewId?.LockScope,
                ribbonActionStateContext);

            // Only top-level elements start here; children of dropdown and split buttons are
            // reached through BuildItem's recursion, so the lock values below are copied onto
            // top-level actions only.
            foreach (var element in ribbonBuildingContext.Elements.Where(r => r.IsTopLevelAction))
            {
                if (ownerComplexViewId != null && element.RibbonAction is IHaveLockScope ribbonActionComplexViewId)
                {
                    ribbonActionComplexViewId.SetLockScope(ownerComplexViewId.LockScope);
                }
                if (ownerParentComplexViewId != null && element.RibbonAction is IHaveAParentLockScope ribbonActionParentComplexViewId)
                {
                    ribbonActionParentComplexViewId.SetParentLockScope(ownerParentComplexViewId.ParentLockScope);
                }
                if (ownerItemId is not null && element.RibbonAction is ExpertEstimation.Interfaces.IHaveALockRecordId ribbonActionItemId)
                {
                    ribbonActionItemId.SetLockRecordId(ownerItemId.LockRecordId);
                }

                // The group, and with it the page and category, is created before the item and
                // even if the item turns out null or hidden; such empty categories are removed at
                // the end.
                var group = GetOrBuildGroupForElement(element, ribbonBuildingContext);
                var item = BuildItem(element, ribbonBuildingContext, owner, result);
                // Context-menu-only and invisible items are still built and recorded in
                // result.RibbonItems by BuildItem; they are just not placed in a group.
                if (item is not null && !item.OnlyAppearsOnContextMenu && !item.InvisibleAction)
                {
                    group.AddItem(item);
                }
            }

            // Categories whose Items is empty are left out of the result.
            var categoriesWithActiveItems = ribbonBuildingContext.Categories.Values
                .Where(c => c.Items.Any());

            result.Categories.AddRange(categoriesWithActiveItems);

            return result;
        }

        /// <summary>
        /// Tests the action against each interface in turn, so a later match overwrites an earlier
        /// one: an action that is both IButtonAction and ICheckButtonAction yields a check item.
        /// Returns null when no interface matches. Every non-null item, children included, is added
        /// to result.RibbonItems.
        /// </summary>
        private RibbonItem BuildItem(IRibbonActionContextElement element, IRibbonBuildingContext context, object owner, RibbonBuilderResult result)
        {
            RibbonItem item = null;

            if (element.RibbonAction is IButtonAction) item = _buttonItemFactory(element);
            if (element.RibbonAction is IButtonWithDescriptionAction) item = _buttonWithDescriptionItemFactory(element);
            if (element.RibbonAction is ICheckButtonAction) item = _checkItemFactory(element);


            if (element.RibbonAction is IComboboxButtonAction) item = _barEditItemFactory(element);

            if (element.RibbonAction is IColorEditAction) item = _colorEditButtonItemFactory(element);

            if (element.RibbonAction is ISplitterItemAction) item = _itemSplitterItemFactory(element);

            if (element.RibbonAction is IDropdownButtonAction)
            {
                // Children are the elements whose ParentRibbonAction equals this action's runtime
                // type; each is built recursively, so nested dropdowns work, then ordered by
                // Order.
                var children = context.Elements.Where(e => e.ParentRibbonAction == element.RibbonAction.GetType())
                    .Select(e => BuildItem(e, context, owner, result))
                    .OrderBy(i => i.Order).ToArray();

                // Load runs after the children are built and before the dropdown item is created
                // from them.
                if (element.RibbonAction is ILoadDynamicChildrenOnBuild loadingAction)
                {
                    loadingAction.Load();
                }

                item = _dropDownItemFactory(element, children);
            }


            if (element.RibbonAction is ISplitButtonAction)
            {
                var children = context.Elements.Where(e => e.ParentRibbonAction == element.RibbonAction.GetType())
                    .Select(e => BuildItem(e, context, owner, result))
                    .OrderBy(i => i.Order).ToArray();

                // After ordering, the child with the lowest Order becomes the default, and the
                // split button's own command runs that child's Action. Because Command is then
                // already set, the generic step below leaves it alone.
                RibbonItem defaultIem = children.FirstOrDefault();
                item = _splitButtonFactory(element, children);
                if (item is not null)
                {
                    if (defaultIem?.Action != null)
                        item.Command = new ActionDelegateCommand(owner, defaultIem.Action, _usageLog, string.Empty);
                }
            }

            // Any item with an Action but no command gets one that wraps the Action together with
            // the owner and the usage log.
            if (item?.Action != null && item.Command == null)
            {
                item.Command = new ActionDelegateCommand(owner, item.Action, _usageLog, string.Empty);
            }

            if (item is not null)
            {
                // This includes child items, so RibbonItems holds every built item, not only those
                // placed in groups.
                result.RibbonItems.Add(item);
            }

            return item;
        }

        /// <summary>
        /// One Category per RibbonCategory value for this build; the factory runs only for the
        /// first element naming that value, using the caption from the enum's attribute.
        /// </summary>
        private RibbonModels.Category GetOrBuildCategoryForElement(RibbonActionContextElement element,
            RibbonBuildingContext context)
        {
            return context.Categories.GetOrAdd(element.Category, () =>
            {
                return _categoryFactory(context.GetCaption(element.Category), element.Category);
            });
        }

        /// <summary>
        /// Pages are keyed by RibbonPage alone, so the first element to reach a page decides its
        /// category. The first page added to a category is marked selected; later pages are not.
        /// </summary>
        private RibbonModels.Page GetOrBuildPageForElement(RibbonActionContextElement element,
            RibbonBuildingContext context)
        {
            return context.Pages.GetOrAdd(element.Page, () =>
            {
                var page = _pageFactory(context.GetCaption(element.Page), element.Page,
                    context.GetKeyTip(element.Page));
                var category = GetOrBuildCategoryForElement(element, context);

                if (!category.Pages.Any())
                {
                    page.IsSelected = true;
                }

                category.AddPage(page);

                return page;
            });
        }

        /// <summary>
        /// Groups are keyed by RibbonGroup alone, so the first element to reach a group decides
        /// which page, and through it which category, holds that group.
        /// </summary>
        private RibbonModels.Group GetOrBuildGroupForElement(RibbonActionContextElement element,
            RibbonBuildingContext context)
        {
            return context.Groups.GetOrAdd(element.Group, () =>
            {
                var group = _groupFactory(context.GetCaption(element.Group), element.Group);
                var page = GetOrBuildPageForElement(element, context);
                page.AddGroup(group);
                return group;
            });
        }
    }
}
