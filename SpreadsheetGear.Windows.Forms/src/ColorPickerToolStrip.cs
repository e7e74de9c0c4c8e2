/*
 * Holds four separate WinForms helpers. ColorMenuRenderer stores a square check area for each menu
 * item while rendering its background and reuses it to draw a custom check; CheckableTreeNode
 * exposes a TreeNode through ITreeNode. TreeViewHelper captures which tree nodes are expanded or
 * selected into a snapshot tree, writes and reads it as an XML fragment string, and replays it
 * onto a TreeView by matching Name and Text. ParameterTags keeps dialog parameters under fixed
 * keys.
 */
using RenderContext = SpreadsheetGear.RenderContext;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

// A toolstrip renderer that tracks and draws the check area of menu items.
internal class ColorMenuRenderer : ToolStripProfessionalRenderer
{
    /// <summary>
    /// Written in OnRenderMenuItemBackground and read by OnRenderItemCheck and ItemBounds, so it
    /// always describes the most recently rendered item background.
    /// </summary>
    Rectangle checkedRect;
    readonly Control owner;
    /// <summary>
    /// Cache filled lazily by GetRenderContext.
    /// </summary>
    RenderContext renderContext;
    internal ColorMenuRenderer(Control owner)
    {
        this.owner = owner;
    }
    internal Rectangle ItemBounds
    {
        get { return this.checkedRect; }
    }
    protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
    {
        ToolStripMenuItem menuItem = e.Item as ToolStripMenuItem;
        if (menuItem != null)
        {
            RenderContext context = this.GetRenderContext();
            // The negative scaled amount shrinks the square on every side; at scale 1, a
            // 22-pixel-high content area gives an 18 by 18 check square.
            int num = -context.Scale(2);
            Rectangle content_rectangle = menuItem.ContentRectangle;
            this.checkedRect.X = content_rectangle.X;
            this.checkedRect.Y = content_rectangle.Y;
            this.checkedRect.Width = this.checkedRect.Height = content_rectangle.Height;
            this.checkedRect.Inflate(num, num);
            // The base background is drawn first so the check background lands on top of it.
            base.OnRenderMenuItemBackground(e);
            CheckableMenuItem checkable = menuItem as CheckableMenuItem;
            if (checkable != null && checkable.IsChecked())
                UiHelper.DrawCheckBackground(e.Graphics, context, this.checkedRect);
        }
    }
    private RenderContext GetRenderContext()
    {
        return RenderContext.GetOrCreate(this.owner, ref this.renderContext);
    }
    protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
    {
        // Uses the rectangle stored by the latest background render; the base check is still drawn
        // afterwards.
        if (GeometryHelper.UseCustomCheck())
            UiHelper.DrawCheckMark(e.Graphics, this.checkedRect);
        base.OnRenderItemCheck(e);
    }
}

// A classed TreeNode that implements the ITreeNode interface abstracting
// away the underlying type, TreeNode.
internal partial class CheckableTreeNode : TreeNode, ITreeNode
{
    Boolean ITreeNode.Checked
    {
        get { return base.Checked; }
        set
        {
            // Only touches the TreeNode property when the value actually changes.
            if (base.Checked != value)
                base.Checked = value;
        }
    }
    Boolean ITreeNode.Expanded
    {
        get { return base.IsExpanded; }
        set
        {
            // Expands or collapses only when the current state differs from the requested one.
            if (base.IsExpanded != value)
            {
                if (value)
                    base.Expand();
                else base.Collapse();
            }
        }
    }
    Int32 ITreeNode.Count
    {
        get { return base.Nodes.Count; }
    }
    ITreeNode ITreeNode.Parent
    {
        // Null for root nodes and for parents that are not ITreeNode.
        get { return base.Parent as ITreeNode; }
    }
    Object ITreeNode.Tag
    {
        get { return base.Tag; }
        set { base.Tag = value; }
    }
    String ITreeNode.Text
    {
        get { return base.Text; }
        set { base.Text = value; }
    }
    void ITreeNode.AddNode(ITreeNode node)
    {
        // Only CheckableTreeNode instances survive the cast; any other ITreeNode becomes null.
        base.Nodes.Add(node as CheckableTreeNode);
    }
    ITreeNode ITreeNode.GetNode(int index)
    {
        // Null when the child at index is not an ITreeNode; an out-of-range index throws from the
        // collection.
        return base.Nodes[index] as ITreeNode;
    }
}

// A helper class making it possible to shuttle a TreeView's expanded and
// selected state between app instances, via settings.
internal class TreeViewHelper
{
    /// <summary>
    /// Top of the snapshot tree: Capture and Deserialize fill it, and Serialize and Restore read
    /// it.
    /// </summary>
    List<NodeState> rootSnapshots;
    /// <summary>
    /// Set by Restore to the last node whose snapshot is marked selected; null until then.
    /// </summary>
    TreeNode treeSelected;

    const String TextAttri = "text";
    const String ExpandedAttri = "expanded";
    const String SelectedAttri = "selected";

    // A internal class used to help out with TreeView navigation.
    class NodeState
    {
        Boolean expanded;
        Boolean selected;
        /// <summary>
        /// Holds the TreeNode's Name, which also becomes the XML element name on save.
        /// </summary>
        String nodeKey;
        String nodeName;
        List<NodeState> childSnapshots;

        internal NodeState()
        {
            childSnapshots = new List<NodeState>();
        }
        internal Boolean Expanded
        {
            get { return expanded; }
            set { expanded = value; }
        }
        internal Boolean Selected
        {
            get { return selected; }
            set { selected = value; }
        }
        internal String Key
        {
            get { return nodeKey; }
            set { nodeKey = value; }
        }
        internal List<NodeState> Children
        {
            get { return childSnapshots; }
        }
        internal String Text
        {
            get { return nodeName; }
            set { nodeName = value; }
        }
    }

    internal TreeViewHelper()
    {
        rootSnapshots = new List<NodeState>();
    }
    internal TreeNode SelectedTreeNode
    {
        get { return treeSelected; }
    }
    static internal TreeViewHelper Deserialize(String archive)
    {
        // Null or empty input, or any parse failure, yields null rather than an empty helper.
        if (archive != null && archive.Length > 0)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;    // don't want resolving
                XmlDocumentFragment fragment = doc.CreateDocumentFragment();
                // Parsing as a fragment lets several top-level elements, one per root snapshot,
                // round-trip.
                fragment.InnerXml = archive;

                TreeViewHelper helper = new TreeViewHelper();
                helper.ReadSnapshots(fragment.ChildNodes, helper.rootSnapshots);
                return helper;
            }
            catch (Exception)
            {
                // Just return null;
            }
        }
        return null;
    }
    internal String Serialize()
    {
        String savedArchive = "";
        try
        {
            // Save stuff to an xml document.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;    // don't want resolving
            doc.PreserveWhitespace = false;
            XmlDocumentFragment fragment = doc.CreateDocumentFragment();
            // Element names come from node Names, so an empty or invalid XML name makes
            // CreateElement throw and the result stays empty.
            WriteSnapshots(doc, fragment, rootSnapshots);
            // All top-level elements are returned; on any exception the result stays "".
            savedArchive = fragment.InnerXml;
            return savedArchive;
        }
        catch (Exception)
        {
        }
        return savedArchive;
    }
    internal void Restore(TreeView treeView)
    {
        // Only expands nodes and records the selected one; it never collapses nodes or sets the
        // TreeView's selection, so callers read SelectedTreeNode.
        RestoreNodes(treeView.Nodes, rootSnapshots);
    }
    internal void Capture(TreeView treeView)
    {
        // Appends to any snapshots already held; nothing is cleared first.
        CaptureNodes(treeView.Nodes, rootSnapshots);
    }

    // Takes a list of snapshots and poops out xml into the node.
    private void WriteSnapshots(
        XmlDocument                            xmlDoc,
        XmlNode                                node,
        List<NodeState>    snapshots
        )
    {
        for (int i = 0; i < snapshots.Count; i++)
        {
            NodeState snapshot = snapshots[i];
            // Each snapshot becomes an element named by its key, with a text attribute and
            // true/false flags, nested in the same shape as the tree.
            XmlElement xmlNode = xmlDoc.CreateElement(snapshot.Key);
            xmlNode.SetAttribute(TextAttri, snapshot.Text);
            SetFlag(xmlNode, ExpandedAttri, snapshot.Expanded);
            SetFlag(xmlNode, SelectedAttri, snapshot.Selected);
            node.AppendChild(xmlNode);
            if (snapshot.Children.Count > 0)
                WriteSnapshots(xmlDoc, xmlNode, snapshot.Children);
        }
    }

    // Takes an xml node list and poops it into a list of snapshots
    private void ReadSnapshots(
        XmlNodeList                        nodes,
        List<NodeState>    snapshots
        )
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            // Every child is cast to XmlElement; a non-element child throws, which Deserialize
            // turns into null.
            XmlElement node = (XmlElement)nodes[i];
            String key = node.Name;
            String text = node.GetAttribute(TextAttri);
            Boolean expanded = this.GetFlag(node, ExpandedAttri);
            Boolean selected = this.GetFlag(node, SelectedAttri);
            NodeState snapshot = new NodeState();
            snapshot.Key = key;
            snapshot.Text = text;
            snapshot.Expanded = expanded;
            snapshot.Selected = selected;
            snapshots.Add(snapshot);
            if (node.ChildNodes.Count > 0)
                ReadSnapshots(node.ChildNodes, snapshot.Children);
        }
    }
    private Boolean GetFlag(XmlElement element, String name)
    {
        // A missing attribute reads as an empty string and so as false; only the exact text "true"
        // counts.
        return element.GetAttribute(name).Equals("true");
    }
    private void SetFlag(XmlElement element, String name, Boolean value)
    {
        element.SetAttribute(name, (value ? "true" : "false"));
    }
    private void RestoreNodes(
        TreeNodeCollection    nodes,
        List<NodeState>    snapshots
        )
    {
        for (Int32 index = 0; index < nodes.Count; index++)
        {
            TreeNode node = nodes[index];
            NodeState snapshot = FindSnapshot(snapshots, node);
            // Nodes with no matching snapshot are left as they are and their subtrees are skipped.
            // If several snapshots are selected, the last one visited wins.
            if (snapshot != null)
            {
                // Expand if expanded.
                if (snapshot.Expanded)
                    node.Expand();

                // Set selected node.
                if (snapshot.Selected)
                    treeSelected = node;

                // Navigate down the hierarchy.
                if (snapshot.Children.Count > 0)
                    RestoreNodes(node.Nodes, snapshot.Children);
            }
        }
    }
    private NodeState FindSnapshot(List<NodeState> snapshots, TreeNode node)
    {
        for (Int32 index = 0; index < snapshots.Count; index++)
        {
            NodeState snapshot = snapshots[index];
            // Matches on both Name and Text with ordinal comparison; among duplicates, the first
            // snapshot wins.
            if (String.Equals(snapshot.Key, node.Name) &&
                String.Equals(snapshot.Text, node.Text))
            {
                return snapshot;
            }
        }
        return null;
    }
    private void CaptureNodes(
        TreeNodeCollection    nodes,
        List<NodeState>    snapshots
        )
    {
        for (Int32 index = 0; index < nodes.Count; index++)
        {
            TreeNode node = nodes[index];
            Boolean expanded = node.IsExpanded;
            Boolean selected = node.IsSelected;
            // Only expanded or selected nodes are recorded, and children are visited only under
            // expanded nodes, so a selected node inside a collapsed branch is not captured.
            if (expanded || selected)
            {
                NodeState snapshot = new NodeState();
                snapshot.Key = node.Name;
                snapshot.Text = node.Text;
                snapshot.Expanded = expanded;
                snapshot.Selected = selected;
                snapshots.Add(snapshot);
                if (node.Nodes.Count > 0 & expanded)
                    this.CaptureNodes(node.Nodes, snapshot.Children);
            }
        }
    }
}

// A dictionary of dialog parameters with strongly typed accessors.
internal class ParameterTags : Dictionary<string, Object>
{
    const String SelectedIndexKey = "SelectedIndex";
    const String ValidationPropertiesKey = "ValidationProperties";
    const String HyperlinkPropertiesKey = "HyperlinkProperties";

    internal Int32 SelectedIndex
    {
        // Reading before the value is set throws KeyNotFoundException, whereas the other two
        // properties return null.
        get { return (Int32)base[SelectedIndexKey]; }
        // Add throws if the key is already present, so each property can be set only once per
        // instance.
        set { this.Add(SelectedIndexKey, value); }
    }
    internal ValidationDialog.InputMessageSettings ValidationProperties
    {
        get
        {
            Object value;
            if (this.TryGetValue(ValidationPropertiesKey, out value))
                return (ValidationDialog.InputMessageSettings)value;
            return null;
        }
        set { this.Add(ValidationPropertiesKey, value); }
    }
    internal HyperlinkDialog.Hyperlink2 HyperlinkProperties
    {
        get
        {
            Object value;
            if (this.TryGetValue(HyperlinkPropertiesKey, out value))
                return (HyperlinkDialog.Hyperlink2)value;
            return null;
        }
        set { this.Add(HyperlinkPropertiesKey, value); }
    }
}
