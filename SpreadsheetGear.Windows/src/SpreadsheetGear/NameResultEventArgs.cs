/*
 * Carries a name and a 䭫 result as event data; the result stays settable after construction,
 * IsSuccess is true only for 䭫.Success, and the shared None instance pairs a null name with
 * 䭫.None.
 */
using System;

namespace SpreadsheetGear
{

internal class NameResultEventArgs : EventArgs
{
    internal static readonly NameResultEventArgs None = new NameResultEventArgs((string)null, 䭫.None);

    private string name;
    private 䭫 result;
    internal NameResultEventArgs(string name, 䭫 result) { this.name = name; this.result = result; }

    internal bool IsSuccess
    {
        get { return result == 䭫.Success; }
    }

    internal 䭫 Result
    {
        get { return result; }
        set { result = value; }
    }

    internal string Name
    {
        get { return name; }
    }
}

}
