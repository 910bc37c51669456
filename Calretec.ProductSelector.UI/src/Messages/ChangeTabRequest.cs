/*
 * Message naming the tab to show; installation flows publish it with the progress tab.
 */
using Calretec.ProductSelector.Core.Enums;
using Calretec.ProductSelector.Core.Infrastructure;

namespace Calretec.ProductSelector.UI.Messages;

public class ChangeTabRequest
{
    public ChangeTabRequest(ShellViewTabType newTab)
    {
        NewTab = newTab;
    }

    public ShellViewTabType NewTab { get; private set; }
}
