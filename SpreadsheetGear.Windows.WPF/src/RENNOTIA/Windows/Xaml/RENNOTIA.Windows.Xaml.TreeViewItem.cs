/*
 * Adapts the WPF TreeViewItem to the 巘 node interface. A plain item keeps its text in Header and
 * is never checked, while the nested fb item puts a CheckBox in the header and sends check state
 * and text to it.
 */
namespace RENNOTIA.Windows.Xaml {
  using System.Windows;
  using System.Windows.Controls;

  internal partial class TreeViewItem : System.Windows.Controls.TreeViewItem, 巘 {
    internal partial class fb : TreeViewItem {
      CheckBox checkBox;
      internal fb() {
        apu(new CheckBox());
        // The check box's Tag points back to its tree item, so code that holds only the check box
        // can find the node.
        apu().Tag = this;
        Header = apu();
      }
      internal CheckBox apu() { return checkBox; }
      internal void apu(CheckBox A_0) { checkBox = A_0; }
      /// <summary>
      /// Reading IsChecked.Value assumes the check box never holds the indeterminate null state.
      /// </summary>
      internal override bool IsChecked { get { return apu().IsChecked.Value; } set { apu().IsChecked = value; } }
      internal override string Text { get { return 꼲.gb(apu().Content as string); } set { apu().Content = 꼲.ga(value); } }
    }
    /// <summary>
    /// A plain item has no check state, so the setter discards the value.
    /// </summary>
    internal virtual bool IsChecked { get { return false; } set { } }
    internal virtual string Text { get { return Header as string; } set { Header = value; } }
    bool __nd4fe012e34da90638e4e5613() { return IsChecked; }
    /// <summary>
    /// The property is written only when the new value differs from the current one.
    /// </summary>
    void __nd3d5aef8d9089b9a45e08a37(bool A_0) { if (IsChecked != A_0) IsChecked = A_0; }
    bool __nbc987b8a2ef6c371173c3c4c() { return IsExpanded; }
    void __nd4fe012e34da90638e4e5613(bool A_0) { if (IsExpanded != A_0) IsExpanded = A_0; }
    int __n21c46a61a5a1bff62d72788a() { return Items.Count; }
    /// <summary>
    /// Returns null when the parent is not another 巘 node, such as the tree view itself.
    /// </summary>
    巘 __n3acd49dc108b274cd968b1cf() { return Parent as 巘; }
    object __na51d692a2a39900fb89d01f7() { return Tag; }
    void __nd3d5aef8d9089b9a45e08a37(object A_0) { Tag = A_0; }
    string __nc2d5df78c1455fd4954029ed() { return Text; }
    void __nd3d5aef8d9089b9a45e08a37(string A_0) { Text = A_0; }
    void __nd3d5aef8d9089b9a45e08a37(巘 A_0) { Items.Add(A_0); }
    /// <summary>
    /// Returns null when the child at that index is not a 巘; an index outside Items throws.
    /// </summary>
    巘 __nd3d5aef8d9089b9a45e08a37(int A_0) { return Items[A_0] as 巘; }
  }
}
