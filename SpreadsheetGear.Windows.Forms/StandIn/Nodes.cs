// ExplorerNode.GetNodeName names a node (TreeNode.Name, which the Nodes["..."] lookups use); each node family of
// this part gives that name under its own member, which its base hands on here.
partial class WorkbookTreeNode { internal override string GetNodeName() => NodeType; }

partial class AbstractRangeExplorerNode { internal override string GetNodeName() => GetKey(); }

partial class SortExplorerNode { internal override string GetNodeName() => 蓈(); }

partial class ChartNodeBase { internal override string GetNodeName() => 蓈(); }

partial class ShapeExplorerNode { internal override string GetNodeName() => 蓈(); }
