/*
 * Defines the base type for nodes in an explorer tree. It answers every capability query with a
 * default refusal or no-op, so subclasses override only what they support. Each node keeps the
 * ExplorerBase it was built with. Its helpers reach the command manager, active validator and
 * ranges through that explorer's UIManager. FindNode locates a node for an item by asking each
 * direct child's MatchNode.
 */
using RENNOTIA.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Windows.Forms;
using System.Windows.Forms;

internal abstract partial class ExplorerNode : TreeNode
{
    private ExplorerBase explorer;

    /// <summary>
    /// GetNodeName is virtual and runs before the explorer field is set, so an override must not
    /// call GetExplorer or any helper built on it; at that point they see null.
    /// </summary>
    internal ExplorerNode(ExplorerBase A_0)
    {
        base.Name = GetNodeName();
        explorer = A_0;
    }

    internal abstract string GetNodeName();

    /// <summary>
    /// Counts only nodes already added to Nodes.
    /// </summary>
    internal virtual bool HasChildren()
    {
        return base.Nodes.Count > 0;
    }

    internal virtual bool IsNodeExpanded()
    {
        return base.IsExpanded;
    }

    internal virtual bool CanAdd()
    {
        return false;
    }

    internal virtual bool CanDelete()
    {
        return false;
    }

    internal virtual bool CanRename()
    {
        return false;
    }

    internal virtual bool CanShowProperties()
    {
        return false;
    }

    internal virtual bool CanAcceptDrop()
    {
        return false;
    }

    internal virtual bool CanDrag()
    {
        return false;
    }

    internal virtual bool IsLocked()
    {
        return false;
    }

    internal virtual bool IsHidden()
    {
        return false;
    }

    internal virtual bool CanMoveUp()
    {
        return false;
    }

    internal virtual bool CanMoveDown()
    {
        return false;
    }

    internal virtual bool CanCopy()
    {
        return false;
    }

    internal virtual bool CanPaste()
    {
        return false;
    }

    internal virtual bool CanStartDrag(DragDropEffects A_0)
    {
        return false;
    }

    internal virtual bool CanDropNode(ExplorerNode A_0, DragDropEffects A_1)
    {
        return false;
    }

    internal virtual void DropNode(ExplorerNode A_0, DragDropEffects A_1)
    {
    }

    internal virtual void DeleteItem()
    {
    }

    internal virtual void AddItem()
    {
    }

    internal virtual void OnEnter()
    {
    }

    internal virtual void OnExit()
    {
    }

    internal virtual bool RenameItem(string A_0)
    {
        return false;
    }

    internal virtual void OnActivate(bool A_0, bool A_1)
    {
    }

    /// <summary>
    /// The Tag is consumed once: it is passed with both flags to ComponentOptions, the result goes
    /// to the explorer's ActivateInfo, and the Tag is then cleared, so a second call does nothing
    /// until a new Tag is set.
    /// </summary>
    internal void ActivateNode(bool A_0, bool A_1)
    {
        object tag = base.Tag;
        if (tag != null)
        {
            GetExplorer().ActivateInfo = ComponentOptions.__nd3d5aef8d9089b9a45e08a37(tag, null, A_0, A_1, true, false);
            base.Tag = null;
        }
    }

    /// <summary>
    /// Checks direct children only, in order, and returns the first non-null match; deeper levels
    /// are searched only if a child's MatchNode override recurses. Every child must be an
    /// ExplorerNode or the cast throws.
    /// </summary>
    internal ExplorerNode FindNode(object A_0)
    {
        for (int num = 0; num < base.Nodes.Count; num++)
        {
            ExplorerNode node = ((ExplorerNode)base.Nodes[num]).MatchNode(A_0);
            if (node != null)
            {
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// Compares by reference with GetItem. Because GetItem returns null by default, FindNode(null)
    /// returns the first child that does not override either method.
    /// </summary>
    internal virtual ExplorerNode MatchNode(object A_0)
    {
        if (A_0 == GetItem())
        {
            return this;
        }
        return null;
    }

    internal virtual ExplorerNode GetDefaultChild()
    {
        return null;
    }

    internal virtual object GetItem()
    {
        return null;
    }

    internal virtual PanelBase CreatePanel(鮺 A_0)
    {
        return null;
    }

    internal virtual void UpdatePanel(PanelBase A_0)
    {
    }

    internal ExplorerBase GetExplorer()
    {
        return explorer;
    }

    /// <summary>
    /// Each helper below walks the chain from the explorer on every call, with no caching, so it
    /// reflects the current active validator.
    /// </summary>
    internal 爂 GetUIManager()
    {
        return GetExplorer().UIManager;
    }

    internal CommandManager GetCommandManager()
    {
        return GetUIManager().㙃();
    }

    internal 㞚 GetActiveValidator()
    {
        return GetCommandManager().ActiveValidator;
    }

    internal IRange GetActiveRange()
    {
        return GetActiveValidator().佋();
    }

    internal bool IsEditable()
    {
        return GetActiveValidator().㾦();
    }

    internal bool IsCellEditing()
    {
        return GetActiveValidator().㨖();
    }

    internal IRange GetEditRange()
    {
        return GetActiveValidator().__n26105a95c99d4febb64daa02();
    }

    internal bool ExecuteCommand(Command A_0)
    {
        return GetCommandManager().Execute(A_0);
    }

    /// <summary>
    /// The cast throws if the UI manager is not a 㙃.
    /// </summary>
    internal void RefreshSheet()
    {
        ((㙃)GetUIManager()).__nbc987b8a2ef6c371173c3c4c();
    }

    internal void RefreshView()
    {
        ((㙃)GetUIManager()).__nd4fe012e34da90638e4e5613();
    }
}
