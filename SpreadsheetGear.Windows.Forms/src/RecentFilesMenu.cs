/*
 * Most-recently-used file list kept in a StringCollection, newest first and trimmed to a maximum
 * count, which is 8 until Load or SetMaxCount changes it. Every change marks the list dirty.
 * RebuildMenu then replaces its own entries in the parent item's drop-down, a separator plus one
 * numbered item per file, and on every call enables or disables them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal class RecentFilesMenu
{
  internal RecentFilesMenu(EventHandler clickHandler, ToolStripMenuItem menuItem)
  {
    this.clickHandler = clickHandler;
    this.menuItem = menuItem;
    this.maxItemCount = 8;
    this.recentItems = new List<ToolStripItem>(this.maxItemCount);
  }

  internal void Load(System.Collections.Specialized.StringCollection val, int maxItemCountVal)
  {
    // The caller's collection is kept by reference, so trimming and later additions change that
    // same collection.
    this.items = val;
    this.maxItemCount = maxItemCountVal;
    this.EnforceMaxItemCount();
  }
  
  [global::System.Runtime.CompilerServices.SpecialName]
  internal System.Collections.Specialized.StringCollection GetFiles() { return this.items; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal int GetCount()
  {
    if (!this.HasFiles())
      return 0;
    return this.GetFiles().Count;
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal bool HasFiles() { return this.GetFiles() != null; }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal int GetMaxCount() { return this.maxItemCount; }
  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetMaxCount(int value)
  {
    if (this.maxItemCount != value)
    {
      this.maxItemCount = value;
      this.EnforceMaxItemCount();
    }
  }

  internal void AddFile(string itemString)
  {
    if (!this.HasFiles())
      this.items = new System.Collections.Specialized.StringCollection();
    // Remove followed by Insert(0) moves an existing entry to the front instead of duplicating it:
    // adding b to [a, b, c] gives [b, a, c].
    this.GetFiles().Remove(itemString);
    this.GetFiles().Insert(0, itemString);
    this.EnforceMaxItemCount();
  }

  internal void RemoveFile(string itemString)
  {
    if (this.HasFiles())
    {
      this.GetFiles().Remove(itemString);
      this.EnforceMaxItemCount();
    }
  }

  internal void RebuildMenu(bool enabled)
  {
    if (this.itemsHaveChanged)
    {
      for (int i = 0; i < this.recentItems.Count; ++i)
      {
        ToolStripItem item = this.recentItems[i];
        this.menuItem.DropDownItems.Remove(item);
      }
      this.recentItems.Clear();
      if (this.GetCount() > 0)
        this.AddToolStripItem(new ToolStripSeparator());
      for (int i = 0; i < this.GetCount(); ++i)
      {
        ToolStripMenuItem item = new ToolStripMenuItem();
        string text = this.GetFiles()[i];
        item.Tag = text;
        // The leading & makes the number the item's access key.
        item.Text = "&" + (i + 1).ToString() + " " + text;
        item.Click += this.clickHandler;
        this.AddToolStripItem(item);
      }
      this.itemsHaveChanged = false;
    }
    for (int i = 0; i < this.recentItems.Count; ++i)
      this.recentItems[i].Enabled = enabled;
  }

  private void AddToolStripItem(ToolStripItem item)
  {
    this.recentItems.Add(item);
    // Inserting at Count - 2 keeps the added entries in order just ahead of the drop-down's last
    // two items: with [X, Y, Z] the separator lands at 1 and the first file at 2. The drop-down
    // needs at least two items or Insert throws.
    int index = this.menuItem.DropDownItems.Count - 2;
    this.menuItem.DropDownItems.Insert(index, item);
  }
  private void EnforceMaxItemCount()
  {
    // The dirty flag is set even when nothing is trimmed; entries are dropped from the end, and a
    // maximum of 0 empties the list.
    this.itemsHaveChanged = true;
    while (this.GetCount() > this.GetMaxCount())
      this.GetFiles().RemoveAt(this.GetCount() - 1);
  }

  private EventHandler clickHandler;
  private ToolStripMenuItem menuItem;
  private List<ToolStripItem> recentItems;
  private System.Collections.Specialized.StringCollection items;
  private int maxItemCount;
  private bool itemsHaveChanged;
}
