using System;
using System.Collections.Generic;
using System.Reflection;

namespace BrideTo.Core;

/// <summary>
/// Collects the primitive definitions declared on the Prim type.
/// </summary>
public class PrimDefs
{
    /// <summary>
    /// Get all PrimAttributes from the Prim type, returned list includes
    /// unimpmelemted but defined attributes with appropriate info.
    /// </summary>
    internal static List<PrimAttribute> LoadAttributes(out bool hasErrors)
    {
        // Prims is static, so entries from earlier calls stay and are returned again.
        Type tprim = typeof(Prim);

        // First add class-level attributes if any
        object[] attrs = tprim.GetCustomAttributes(true);
        if(attrs.Length!=0) foreach(object o in attrs) {
            PrimAttribute p = o as PrimAttribute;
            if(p != null) {
                AddToList(p, tprim);
            }
        }

        // Only static members declared directly on Prim are scanned. Inherited ones are skipped.
        MemberInfo[] mi = tprim.GetMembers(BindingFlags.DeclaredOnly|BindingFlags.Static|BindingFlags.Public|BindingFlags.NonPublic);
        foreach(MemberInfo m in mi) {
            LoadAttributes(tprim,m);
        }

        List<PrimAttribute> list = new List<PrimAttribute>();
        // The list follows the dictionary's enumeration order, not declaration order.
        foreach(var entry in Prims) {
            list.Add(entry.Value);
        }
        hasErrors = PrimAttribute.HasErrors;
        return list;
    }

    /// <summary>
    /// Obtain PrimAttributes for a specific member
    /// </summary>
    internal static void LoadAttributes(Type type, MemberInfo member)
    {
        object[] attrs = member.GetCustomAttributes(true);
        if(attrs.Length!=0) foreach(object o in attrs) {
            PrimAttribute p = o as PrimAttribute;
            if(p != null) {
                AddToList(p, type, member);
            }
        }
    }

    internal static void AddToList(PrimAttribute attr, Type type, MemberInfo member=null)
    {
        // By default attr doesn't know what it's attached to so set that up
        attr.Type   = type;
        attr.Member = member;

        // Add/upsert into the Prims collection
        string loc = attr.Loc;
        // Entries are keyed by source file and line. The same declaration site is recorded only
        // once, and Classify runs only on first sight.
        if(Prims.TryGetValue(loc, out PrimAttribute crumb)) {
            if(crumb.Member==null) {
            } else if(attr.Member==null) {
                // A later attribute with no member clears the member of the stored entry.
                crumb.Type   = attr.Type;
                crumb.Member = null;
            }
        } else {
            Prims[loc] = attr;
            attr.Classify();
        }
    }

    private static Dictionary<string, PrimAttribute> Prims = new Dictionary<string, PrimAttribute>();
}
