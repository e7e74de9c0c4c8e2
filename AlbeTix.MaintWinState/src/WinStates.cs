/*
 * Keeps a serializable collection of WinState entries keyed by description and links it to a
 * window. Init_WinStates either records the window's current state under a name or restores a
 * saved state onto the window. ReadWinStates and WriteWinStates move the collection in and out of
 * a larger XML document as a WinStates child element. The minimum width and height are static, so
 * every window restored through WinState.SetWinState shares them.
 */
using System;
using System.Linq;
using AlbeTix.XMLTools;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.Linq;

namespace AlbeTix.MaintWinState;

public class WinStates
{
    public ObservableCollection<WinState> WinStateColl { get; set; } = new ObservableCollection<WinState>();

    public WinStates() { }

    public static WinStates ReadWinStates(XElement xEltMain, WinStates winStates)
    {
        // Without a WinStates child the passed collection is returned unchanged; otherwise a
        // freshly deserialized one replaces it.
        var xEltWinStates = xEltMain.Element("WinStates");
        if (xEltWinStates == null)
            return winStates;
        return DeSerializeFromXML(xEltWinStates.ToString());
    }
    public static XElement WriteWinStates(XElement xEltRoot, WinStates winStates)
    {
        // Adds the serialized collection to xEltRoot itself, so the caller's element is modified,
        // and returns that same element.
        var xEltMain = XElement.Parse(SerializeToXML(winStates), LoadOptions.PreserveWhitespace);
        xEltRoot.Add(xEltMain);
        return xEltRoot;
    }
    public static double WinStateMinWidth { get; set; }
    public static double WinStateMinHeight { get; set; }
    /// <summary>
    /// Looks up by trimmed name, ignoring case unless caseSensitive. When setting, null removes the
    /// entry and returns null, a value replaces it; when getting, newWinState is returned if the
    /// name is missing. remove drops the entry as setting null does.
    /// </summary>
    public WinState GetSet_WinState(string winStateDesc, bool caseSensitive, WinState newWinState, bool setWinState = true, bool remove = false)
    {
        if (remove)
            newWinState = null;
        winStateDesc = winStateDesc.Trim();
        // Case-insensitive matching upper-cases both sides. If no entry matches and one is added,
        // it is stored under this upper-cased name, so "Main" is saved as "MAIN".
        if (!caseSensitive)
            winStateDesc = winStateDesc.ToUpper();
        var
        wSOut = new WinState();
        // Only the first match is used, so when several entries share a name the later ones are
        // never read or replaced.
        if (WinStateColl.Count > 0 && WinStateColl.Count(item => winStateDesc == (caseSensitive ? item.WinStateDesc : item.WinStateDesc.ToUpper())) > 0)
        {
            var wSI = WinStateColl.Select((item, i) => new { Item = item, Index = i })
             .First(i => winStateDesc == (caseSensitive ? i.Item.WinStateDesc : i.Item.WinStateDesc.ToUpper()));
            var idx = wSI.Index;
            if (setWinState)
            {
                if (newWinState == null)
                {
                    WinStateColl.RemoveAt(idx);
                    wSOut = null;
                }
                else
                {
                    WinStateColl[idx] = newWinState;
                    wSOut = newWinState;
                }
            }
            else
            {
                wSOut = wSI.Item;
            }
        }
        else
        {
            if (setWinState)
            {
                // Setting a missing name with null throws rather than doing nothing, and this
                // includes remove on a missing name.
                if (newWinState == null)
                    throw new Exception("GetSet_WinState failed: setWinState==true & no WinState found for WinStateDesc==" + winStateDesc + " & newWinState == null");
                newWinState.WinStateDesc = winStateDesc;
                WinStateColl.Add(newWinState);
                wSOut = newWinState;
            }
            else
                wSOut = newWinState;
        }
        return wSOut;
    }
    public static WinStates Init_WinStates(WinStates localWinStates, Window win, string winStateDesc, bool caseSensitive = false)
    {
        if (localWinStates == null) localWinStates = new WinStates();
        // Get mode with a null default returns null when the name is missing, which selects the
        // record branch below.
        var ws = localWinStates.GetSet_WinState(winStateDesc, caseSensitive, null, false);

        if (ws == null)
        {
            ws = new WinState(win, winStateDesc);
            localWinStates.GetSet_WinState(winStateDesc, caseSensitive, ws, true);
        }
        else
        {
            WinState.SetWinState(win, ws);
        }
        return localWinStates;
    }
    public static string SerializeToXML(WinStates dbfs)
    {
        return Tools.SerializeToXML<WinStates>(dbfs);
    }
    public static WinStates DeSerializeFromXML(string s)
    {
        return Tools.DeSerializeFromXML<WinStates>(s);
    }
}
