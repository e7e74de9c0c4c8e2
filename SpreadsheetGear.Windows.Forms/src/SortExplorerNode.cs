/*
 * Builds the sort branch of an explorer tree: a root node holding the sort settings for the edited
 * range, with one child node for each sort key in those settings. The root loads settings from a
 * store keyed on the edited range, saves them back after each change, and keeps its children in
 * step with the key list through SyncKeyNodes. Key nodes hold only an index and pass their queries
 * and edits to the root's settings, so they must stay direct children of a SortRootNode. Each edit
 * refreshes the sheet first and refreshes the view in a finally block, so the view refresh runs
 * even if the edit throws.
 */
using RENNOTIA.Windows.Forms;

internal abstract partial class SortExplorerNode : ExplorerNode
{
	internal SortExplorerNode(ExplorerBase explorer)
		: base(explorer)
	{
	}

	/// <summary>
	/// Capability defaults: a plain sort node reports none of these, and the root and key nodes
	/// override them.
	/// </summary>
	internal virtual bool 譣()
	{
		return false;
	}

	internal virtual bool 讼()
	{
		return false;
	}

	internal bool IsSortAvailable()
	{
		return GetActiveValidator().䚚();
	}

	internal virtual bool 豮()
	{
		return false;
	}

	internal virtual bool 資()
	{
		return false;
	}

	internal RENNOTIA.Windows.Forms.SortExplorer SortExplorer()
	{
		return (RENNOTIA.Windows.Forms.SortExplorer)(object)GetExplorer();
	}

	internal 灅 GetSettingsStore()
	{
		return GetUIManager().__n31bf2dd0fe11c38dfb1669b9();
	}

	internal virtual void 谕()
	{
	}

	internal virtual void 贠()
	{
	}

	internal class SortRootNode : SortExplorerNode
	{
		private 濬 settings;

		internal SortRootNode(ExplorerBase explorer)
			: base(explorer)
		{
			Initialize();
		}

		internal override string 蓈()
		{
			return "Sort";
		}

		internal override bool 譣()
		{
			return true;
		}

		internal override bool 讼()
		{
			if (!IsSortAvailable())
			{
				return false;
			}
			SpreadsheetGear.IRange range = GetEditRange();
			// The settings value picks the dimension: nonzero compares rows and zero compares
			// columns. For example, 5 columns with 2 keys gives true, and 2 columns with 2 keys
			// gives false.
			if (settings.__nc7445d8d9791d5c6b618d16d() != 0)
			{
				return range.RowCount > settings.__nf948e5fa7573f70eb0bf311f().Count;
			}
			return range.ColumnCount > settings.__nf948e5fa7573f70eb0bf311f().Count;
		}

		internal 濬 SortSettings()
		{
			return settings;
		}

		internal override void 谕()
		{
			RefreshSheet();
			try
			{
				// Tag keeps the value returned by the settings call so that SyncKeyNodes can swap
				// it for the node created for that key.
				base.Tag = settings.__n3acd49dc108b274cd968b1cf();
				SaveSettings();
				SortExplorer().InvalidateFlagSortKeyNodes(false);
			}
			finally
			{
				RefreshView();
			}
		}

		internal void SaveSettings()
		{
			GetSettingsStore().__nd3d5aef8d9089b9a45e08a37(settings);
		}

		internal bool ExecuteSortCommand()
		{
			㢥.㢲 command = new 㢥.㢲(GetEditRange(), settings);
			SaveSettings();
			return ExecuteCommand(command);
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(SortOptionsPanel));
			if ((object)panel == null)
			{
				panel = new SortOptionsPanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		private void Initialize()
		{
			base.Text = "Sort Options";
			GetExplorer().TreeView.Nodes.Add(this);
			LoadSettings();
			SyncKeyNodes();
		}

		internal override void 葯(PanelBase panel)
		{
			((SortOptionsPanel)(object)panel).SetPresenter(settings);
		}

		internal void SyncKeyNodes()
		{
			System.Collections.Generic.IList<SpreadsheetGear.SortKey> keys = settings.__nf948e5fa7573f70eb0bf311f();
			int count = keys.Count;
			int count2 = base.Nodes.Count;
			if (count > count2)
			{
				for (int i = count2; i < count; i++)
				{
					SortKeyNode keyNode = new SortKeyNode(GetExplorer());
					base.Nodes.Add(keyNode);
					// A reference match with the Tag set in 谕 or 贠 replaces it with the matching
					// new node.
					if (base.Tag == (object)keys[i])
					{
						base.Tag = keyNode;
					}
				}
				ActivateNode(false, false);
			}
			else if (count < count2)
			{
				// Removes surplus nodes from the end, highest index first, so the indices of the
				// remaining nodes stay unchanged.
				for (int num = count2; num-- > count;)
				{
					base.Nodes.RemoveAt(num);
				}
			}
			// Only nodes created in this call get an index; when nodes were removed or the counts
			// already match, this loop does not run.
			for (int j = count2; j < count; j++)
			{
				((SortKeyNode)(object)base.Nodes[j]).SetIndex(j);
			}
		}

		internal bool NeedsResync(胵 changes)
		{
			// Settings are reloaded only when bit 4 is set in changes; the result is true when the
			// key count and the child count differ.
			if ((changes & (胵)4) != 0)
			{
				LoadSettings();
			}
			return settings.__nf948e5fa7573f70eb0bf311f().Count != base.Nodes.Count;
		}

		private void LoadSettings()
		{
			// Stored settings are looked up only for a single-area range while editing. A miss
			// creates fresh settings applied to that range; any other case starts with fresh
			// settings and no range.
			if (IsCellEditing() && GetEditRange().AreaCount == 1)
			{
				string document = 궂.__nbc987b8a2ef6c371173c3c4c(GetEditRange());
				settings = GetSettingsStore().__nd3d5aef8d9089b9a45e08a37(document);
				if ((object)settings == null)
				{
					settings = new 濬();
					settings.__n3acd49dc108b274cd968b1cf();
					settings.__nd3d5aef8d9089b9a45e08a37(GetEditRange());
				}
			}
			else
			{
				settings = new 濬();
				settings.__n3acd49dc108b274cd968b1cf();
			}
		}
	}

	private class SortKeyNode : SortExplorerNode
	{
		private int index;

		internal SortKeyNode(ExplorerBase explorer)
			: base(explorer)
		{
			Initialize();
		}

		internal override string 蓈()
		{
			return "SortKey";
		}

		internal override bool 譣()
		{
			return Root().譣();
		}

		internal override bool 讼()
		{
			return Root().讼();
		}

		internal override bool 蜷()
		{
			return true;
		}

		internal override bool 螐()
		{
			if (IsSortAvailable())
			{
				// True only when sort is available and more than one key exists.
				return Settings().__nf948e5fa7573f70eb0bf311f().Count > 1;
			}
			return false;
		}

		internal override bool 豮()
		{
			return false;
		}

		internal override bool 資()
		{
			return IsSortAvailable();
		}

		internal override void 谕()
		{
			Root().谕();
		}

		internal override void 蟩()
		{
			RefreshSheet();
			try
			{
				// Removes the key at this node's index and saves the settings before the view
				// refresh.
				Settings().__nf948e5fa7573f70eb0bf311f().RemoveAt(index);
				Root().SaveSettings();
				SortExplorer().InvalidateFlagSortKeyNodes(false);
			}
			finally
			{
				RefreshView();
			}
		}

		internal override void 贠()
		{
			RefreshSheet();
			try
			{
				base.Tag = Settings().__nd4fe012e34da90638e4e5613(index);
				Root().SaveSettings();
				SortExplorer().InvalidateFlagSortKeyNodes(false);
			}
			finally
			{
				RefreshView();
			}
		}

		internal override PanelBase 蕺(鮺 panels)
		{
			PanelBase panel = panels.FindPanel(typeof(SortKeyPanel));
			if ((object)panel == null)
			{
				panel = new SortKeyPanel(GetUIManager());
				panels.Add(panel);
			}
			this.葯(panel);
			return panel;
		}

		private void Initialize()
		{
			base.Nodes.Clear();
		}

		internal override void 葯(PanelBase panel)
		{
			((SortKeyPanel)(object)panel).Bind(Settings(), index);
		}

		internal void SetIndex(int index)
		{
			this.index = index;
			// The text is one-based: index 0 shows as "Key 1".
			base.Text = "Key " + (this.index + 1);
		}

		private 濬 Settings()
		{
			return Root().SortSettings();
		}

		private SortRootNode Root()
		{
			// The cast goes through object, so the node must be a direct child of a SortRootNode.
			return (SortRootNode)(object)base.Parent;
		}
	}
}
