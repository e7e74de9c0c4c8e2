/*
 * Keeps an ordered list of panels, finds the first one whose exact runtime type matches, and
 * disposes them all, either keeping or dropping the entries afterward.
 */
using System;
using System.Collections.Generic;

internal class PanelCollection : 鮺
{
    private readonly DialogueContext context;
    private readonly List<PanelBase> panels;

    internal PanelCollection(DialogueContext context)
    {
        this.context = context;
        panels = new List<PanelBase>();
    }

    internal int PanelCount
    {
        get { return panels.Count; }
    }

    /// <summary>
    /// Disposes first and then clears, so later FindPanel calls return null.
    /// </summary>
    internal void DisposeAndClear()
    {
        DisposeItems();
        panels.Clear();
    }

    /// <summary>
    /// The disposed panels stay listed, so FindPanel can still return them.
    /// </summary>
    internal void DisposeAll()
    {
        DisposeItems();
    }

    internal void DisposeItems()
    {
        for (int i = 0; i < PanelCount; i++)
            panels[i].Dispose();
    }

    internal void Add(PanelBase panel)
    {
        panels.Add(panel);
    }

    internal PanelBase FindPanel(Type type)
    {
        for (int i = 0; i < PanelCount; i++)
        {
            PanelBase panel = panels[i];
            // Exact type equality: a panel of a derived type is not a match.
            if (panel.GetType() == type)
                return panel;
        }
        return null;
    }
}
