/*
 * Holds a string-keyed map of Aval values, created empty by the constructor.
 */
using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core.Skd;

public class SkdInstance
{
    public Dictionary<string, Aval> DictSkdInstance { get; set; }
    public SkdInstance()
    {
        DictSkdInstance = new();
    }
}
