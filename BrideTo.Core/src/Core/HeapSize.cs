using System;
using System.Collections.Generic;
using System.Reflection;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Estimates the heap bytes that ⎕SIZE reports for a value or a function. An object counts once
/// per walk: Contains records an object the first time it is asked about and answers true after
/// that, so parts shared within one walk add nothing more until Reset. Sizes are estimates: an
/// object is a 16-byte header plus 8 bytes per instance field, an array a 24-byte header plus its
/// elements.
/// </summary>
internal class HeapSize
{
    private const long ObjectHeader = 16;
    private const long ArrayHeader = 24;
    private const long Slot = 8;

    private static readonly long AvalSize = InstanceSize(typeof(Aval));
    private static readonly long CharsSize = InstanceSize(typeof(Chars));
    private static readonly long FnNodeSize = InstanceSize(typeof(FnNode));

    /// <summary>The size of each instruction by opcode, from the class (nested in Code) whose DevStatus names it.</summary>
    internal static readonly long[] CodeSizes = BuildCodeSizes();

    private readonly HashSet<object> _seen = new HashSet<object>(ReferenceEqualityComparer.Instance);

    internal void Reset() => _seen.Clear();

    internal bool Contains(object o) => !_seen.Add(o);

    internal long SizeOf(Aval av)
    {
        if (av == null || Contains(av)) return 0;
        long n = AvalSize + ArrayHeader + 4L * av.Rank;
        switch (av.Type)
        {
            case DT.Zc: n += ArrayHeader + av.Nelm; break;
            case DT.Char: n += ArrayHeader + 2L * av.Nelm; break;
            case DT.Ucs:
            case DT.Int: n += ArrayHeader + 4L * av.Nelm; break;
            case DT.Double: n += ArrayHeader + 8L * av.Nelm; break;
            case DT.Bool: n += ObjectHeader + ArrayHeader + (av.Nelm + 7L) / 8; break;
            case DT.String:
                n += ArrayHeader + Slot * av.Nelm;
                foreach (string s in av.StringValues)
                    if (s != null && !Contains(s)) n += ArrayHeader + 2L * s.Length;
                break;
            case DT.Aval:
                AvalArray items = av.AvalValues;
                n += ObjectHeader + ArrayHeader + Slot * items.Length;
                for (int i = 0; i < items.Length; i++) n += SizeOf(items[i]);
                break;
        }
        return n;
    }

    internal long SizeOf(Chars chars) =>
        chars == null || Contains(chars) ? 0 : CharsSize + ArrayHeader + 2L * chars.Length;

    internal long SizeOf(Code.XStmt[] stmts)
    {
        if (stmts == null || Contains(stmts)) return 0;
        long n = ArrayHeader + Slot * stmts.Length;
        foreach (Code.XStmt stmt in stmts)
        {
            if (stmt == null) continue;
            n += stmt.SizeOf(this);
            // The statement's instructions are a chain that follows it, not an array of its own.
            foreach (Code code in stmt.Code) n += code.SizeOf(this);
        }
        return n;
    }

    internal long SizeOf(FnNode[] nodes) =>
        nodes == null || Contains(nodes) ? 0 : ArrayHeader + (Slot + FnNodeSize) * nodes.Length;

    private static long InstanceSize(Type t)
    {
        long n = ObjectHeader;
        for (; t != null; t = t.BaseType)
            n += Slot * t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Length;
        return n;
    }

    private static long[] BuildCodeSizes()
    {
        var sizes = new long[(int)X._count];
        Array.Fill(sizes, InstanceSize(typeof(Code)));
        foreach (Type t in typeof(Code).GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (t.IsAbstract || !typeof(Code).IsAssignableFrom(t)) continue;
            foreach (DevStatusAttribute a in t.GetCustomAttributes<DevStatusAttribute>(false))
                if (a.Args is { Count: > 0 } && a.Args[0] is X x && x < X._count)
                    sizes[(int)x] = InstanceSize(t);
        }
        return sizes;
    }
}
