/*
 * Marks enums and their fields as development components and items, and turns their recorded
 * status into a Markdown progress report. DevItemAttribute.Add parses status lines into flags and
 * DevList buckets. DevItemAttribute.Format then classifies the item and renders it as a task-list
 * entry. DevCompAttribute.Format looks up each key in Items through DevUtil.ItemMap, groups the
 * rendered entries into sections with counts, and also returns a summary table. Every key in Items
 * must already be present in DevUtil.ItemMap, and items must have received their Add calls, before
 * the component is formatted. DevStatusAttribute records free status arguments together with the
 * caller's file and line.
 */
using System.Reflection;
using System.Text;
using BrideTo.Data.Extensions;

namespace BrideTo.Core;

/// <summary>
/// This attribute is applied to an entire enum definition
/// and encapsulates all sub-components of a larger component
/// and is included in the final component summary.
/// </summary>
[AttributeUsage(AttributeTargets.Enum)]
public class DevCompAttribute : DevBaseAttribute
{
    /// <summary>
    /// When true, Format sorts Items in place with ordinal comparison, so the new order persists
    /// after the call.
    /// </summary>
    internal bool Sorted { get; set; } = true;
    /// <summary>
    /// A negative value means no explicit order; CompareTo only compares Order when both sides are
    /// zero or greater.
    /// </summary>
    internal int Order { get; set; } = -1;
    /// <summary>
    /// Keys into DevUtil.ItemMap; a duplicate key is formatted and counted twice.
    /// </summary>
    internal List<string> Items = [];
    /// <summary>
    /// Creates a component description.
    /// </summary>
    /// <param name="title"></param>
    /// <param name="description"></param>
    /// <param name="sorted"></param>
    /// <param name="order"></param>
    /// <param name="filterClass"></param>
    /// <param name="filterMethod"></param>
    /// <param name="proxyFor"></param>
    /// <param name="fileLine"></param>
    /// <param name="filePath"></param>
    public DevCompAttribute(string title, string? description = null, bool sorted = true, int order = -1,
        Type? filterClass = null, string? filterMethod = null, Type? proxyFor = null,
        [System.Runtime.CompilerServices.CallerLineNumber] int fileLine = default,
        [System.Runtime.CompilerServices.CallerFilePath] string filePath = "")
    {
        // Trimming means a null title throws here.
        Title = title.Trim();
        Description = description;
        ProxyFor = proxyFor;
        FilterClass = filterClass;
        FilterMethod = filterMethod;
        Sorted = sorted;
        Order = order;
        FilePath = filePath;
        FileLine = fileLine;
    }
    internal Type? FilterClass { get; set; }
    internal string? FilterMethod { get; set; }
    internal string? FilterName { get; set; }
    /// <summary>
    /// Compares by Order when both are zero or greater, otherwise by Description when both are set,
    /// otherwise treats them as equal. Example: Order 2 against 5 gives a negative result; Order 2
    /// against -1 falls through to comparing descriptions.
    /// </summary>
    internal int CompareTo(DevCompAttribute c) =>
        Order >= 0 && c.Order >= 0 ? Order.CompareTo(c.Order)
        : Description is not null && c.Description is not null ? Description.CompareTo(c.Description)
        : 0;
    /// <summary>
    /// Returns the full report and writes the count table to summary; every item lands in exactly
    /// one bucket.
    /// </summary>
    internal string Format(out string summary)
    {
        StringBuilder done = new();
        StringBuilder row1 = new();
        StringBuilder row2 = new();
        StringBuilder row3 = new();
        StringBuilder row4 = new();
        StringBuilder row5 = new();
        StringBuilder row6 = new();
        StringBuilder row7 = new();
        StringBuilder row8 = new();

        int doneCnt = 0;
        int row1Cnt = 0;
        int row2Cnt = 0;
        int row3Cnt = 0;
        int row4Cnt = 0;
        int row5Cnt = 0;
        int row6Cnt = 0;
        int row7Cnt = 0;
        int row8Cnt = 0;

        if (Sorted)
        {
            Items.Sort(StringComparer.Ordinal);
        }
        foreach (string s in Items)
        {
            DevItemAttribute dia = DevUtil.ItemMap[s];
            // Any Skip other than None sends the item to the excluded bucket, where only its name
            // is shown.
            switch (dia.Skip)
            {
                case DevSkip.None:
                    string f = dia.Format(out bool isDone, out bool inProg, out bool toCheck, out bool toTest, out bool isIcs);
                    if (isDone)
                    {
                        if (inProg)
                        {
                            ++row3Cnt;
                            row3.AppendNL(f);
                        }
                        else if (toCheck && toTest)
                        {
                            ++row1Cnt;
                            row1.AppendNL(f);
                        }
                        else if (toCheck)
                        {
                            ++row2Cnt;
                            row2.AppendNL(f);
                        }
                        else if (toTest)
                        {
                            ++row4Cnt;
                            row4.AppendNL(f);
                        }
                        else
                        {
                            ++doneCnt;
                            done.AppendNL(f);
                        }
                    }
                    else if (isIcs)
                    {
                        ++row8Cnt;
                        row8.AppendNL(f);
                    }
                    else if (inProg)
                    {
                        ++row5Cnt;
                        row5.AppendNL(f);
                    }
                    else
                    {
                        ++row6Cnt;
                        row6.AppendNL(f);
                    }
                    break;
                default:
                    ++row7Cnt;
                    row7.AppendNL($"- {dia.ItemName}");
                    break;
            }
        }
        StringBuilder report = new();
        // The heading comes from the base ToString.
        report.AppendNL($"{this}");
        if (Description is not null) { report.AppendNL().AppendNL($"**Description:** {Description}"); }
        if (FilterName is not null) { report.AppendNL().AppendNL($"**Filter:** {FilterName}"); }
        report.AppendNL();
        StringBuilder sum = new();
        // Summary rows appear only for non-zero counts, and excluded items are not listed in it.
        sum.AppendNL("| |  Count  |                 Description                      |");
        sum.AppendNL("|-|---------|--------------------------------------------------|");
        // The alignment ",3" right-pads the count to three characters, so 7 becomes "  7".
        if (doneCnt > 0) { sum.AppendNL($"| |{doneCnt,3}|Done|"); }
        if (row6Cnt > 0) { sum.AppendNL($"| |{row6Cnt,3} |Not Started|"); }
        if (row5Cnt > 0) { sum.AppendNL($"| |{row5Cnt,3}|In Progress|"); }
        if (row3Cnt > 0) { sum.AppendNL($"| |{row3Cnt,3}|Done with TODO Pending|"); }
        if (row1Cnt > 0) { sum.AppendNL($"| |{row1Cnt,3}|Done but Not Checked or Tested|"); }
        if (row2Cnt > 0) { sum.AppendNL($"| |{row2Cnt,3}|Done but Not Checked|"); }
        if (row4Cnt > 0) { sum.AppendNL($"| |{row4Cnt,3}|Done but Not Tested|"); }
        if (row8Cnt > 0) { sum.AppendNL($"| |{row8Cnt,3}|May be Excluded from Release|"); }
        sum.AppendNL();
        summary = sum.ToString();
        // Report sections run from least to most finished, with excluded items last.
        if (row6Cnt > 0)
        {
            // The plural "s" is added only for counts above one, giving "1 Item" but "2 Items".
            report.AppendNL(Box($"**{row6Cnt} Item{(row6Cnt > 1 ? "s" : "")} Not Started**"));
            report.AppendNL().AppendNL(row6).AppendNL();
        }
        if (row5Cnt > 0)
        {
            report.AppendNL(Box($"**{row5Cnt} Item{(row5Cnt > 1 ? "s" : "")} In Progress**"));
            report.AppendNL().AppendNL(row5).AppendNL();
        }
        if (row3Cnt > 0)
        {
            report.AppendNL(Box($"**{row3Cnt} Item{(row3Cnt > 1 ? "s" : "")} Done with TODO Pending**"));
            report.AppendNL().AppendNL(row3).AppendNL();
        }
        if (row1Cnt > 0)
        {
            report.AppendNL(Box($"**{row1Cnt} Item{(row1Cnt > 1 ? "s" : "")} Done but Not Checked or Tested**"));
            report.AppendNL().AppendNL(row1).AppendNL();
        }
        if (row2Cnt > 0)
        {
            report.AppendNL(Box($"**{row2Cnt} Item{(row2Cnt > 1 ? "s" : "")} Done but Not Checked**"));
            report.AppendNL().AppendNL(row2).AppendNL();
        }
        if (row4Cnt > 0)
        {
            report.AppendNL(Box($"**{row4Cnt} Item{(row4Cnt > 1 ? "s" : "")} Done but Not Tested**"));
            report.AppendNL().AppendNL(row4).AppendNL();
        }
        if (row8Cnt > 0)
        {
            report.AppendNL(Box($"**{row8Cnt} ICS Item{(row8Cnt > 1 ? "s" : "")} May be Excluded From Release**"));
            report.AppendNL().AppendNL(row8).AppendNL();
        }
        if (doneCnt > 0)
        {
            report.AppendNL(Box($"**{doneCnt} Item{(doneCnt > 1 ? "s" : "")} Done**"));
            report.AppendNL().AppendNL(done).AppendNL();
        }
        if (row7Cnt > 0)
        {
            report.AppendNL(Box($"**{row7Cnt} Item{(row7Cnt > 1 ? "s" : "")} Excluded**"));
            report.AppendNL().AppendNL(row7).AppendNL();
        }
        return report.ToString();
    }
    /// <summary>
    /// Underlines msg with the same number of dashes, separated by a bare carriage return. Example:
    /// "**1 Item Done**" is 15 characters long and gets 15 dashes.
    /// </summary>
    internal string Box(string msg) => msg + " |\r" + new string('-', msg.Length) + " |";
    internal string Title
    {
        get;
        set;
    }
    internal string? Description { get; }
}
/// <summary>
/// This attribute is applied to individual enum elements
/// and represents a single component that performs a specific task
/// and is included in the final component summary.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DevItemAttribute : DevBaseAttribute
{
    /// <summary>
    /// Any value other than None makes the owning component list this item only as excluded.
    /// </summary>
    internal DevSkip Skip { get; set; } = DevSkip.None;
    /// <summary>
    /// Set only by a bare "done" line passed to Add.
    /// </summary>
    internal bool IsDone { get; set; } = false;
    /// <summary>
    /// Set by any call to Add.
    /// </summary>
    internal bool InProg { get; set; } = false;
    /// <summary>
    /// Set only by the exact ICS status line in Add.
    /// </summary>
    internal bool IsIcs { get; set; } = false;
    /// <summary>
    /// These lists drop null and duplicate entries by default; see DevList.Add.
    /// </summary>
    internal DevList CodeBy { get; } = new();
    internal DevList CheckBy { get; } = new();
    internal DevList TestBy { get; } = new();
    internal DevList DocBy { get; } = new();
    internal DevList Done { get; } = new();
    internal DevList Todo { get; } = new();
    /// <summary>
    /// Creates an item description.
    /// </summary>
    /// <param name="description"></param>
    /// <param name="fileLine"></param>
    /// <param name="filePath"></param>
    public DevItemAttribute(string description,
        [System.Runtime.CompilerServices.CallerLineNumber] int fileLine = 0,
        [System.Runtime.CompilerServices.CallerFilePath] string filePath = "")
    {
        Description = description;
        FilePath = filePath;
        FileLine = fileLine;
    }
    /// <summary>
    /// Creates a skip-only marker without a description or caller location.
    /// </summary>
    public DevItemAttribute(DevSkip skip) => Skip = skip;
    /// <summary>
    /// Builds an item from reflection data, setting Type and Member on the base.
    /// </summary>
    internal DevItemAttribute(Type type, MemberInfo member, DevSkip skip)
    {
        Type = type;
        Member = member;
        Skip = skip;
    }
    /// <summary>
    /// Parses one status line; any call marks the item as in progress.
    /// </summary>
    internal void Add(string s)
    {
        InProg = true;
        if (s.Contains(':'))
        {
            int idx = s.IndexOf(':');
            string cmd = s[..idx].Trim();
            // Only leading whitespace is removed from the value, so trailing spaces are kept.
            string parm = s[(idx + 1)..].TrimStart();
            switch (cmd.ToLower())
            {
                case "codeby":
                    CodeBy.Add(parm);
                    break;
                case "checkby":
                    CheckBy.Add(parm);
                    break;
                case "testby":
                    TestBy.Add(parm);
                    break;
                case "docby":
                    DocBy.Add(parm);
                    break;
                case "done":
                    Done.Add(parm);
                    break;
                case "todo":
                    Todo.Add(parm);
                    break;
                default:
                    Todo.Add(s);
                    break;
            }
        }
        else
        {
            // A bare "done" in any letter case sets IsDone, whereas "Done: x" only appends to the
            // Done list.
            if (s.ToLower() == "done")
            {
                IsDone = true;
            }
            else
            {
                if (s == "ICS task (might be excluded from release)")
                {
                    IsIcs = true;
                }
                Todo.Add(s);
            }
        }
    }
    /// <summary>
    /// Renders the item and reports its classification through the out flags that
    /// DevCompAttribute.Format uses for bucketing.
    /// </summary>
    internal string Format(out bool isDone, out bool inProg, out bool toCheck, out bool toTest, out bool isIcs)
    {
        isDone = IsDone;
        inProg = InProg;
        toCheck = false;
        toTest = false;
        isIcs = IsIcs;
        string msg = string.Empty;
        StringBuilder item = new();
        if (isDone)
        {
            item.Append("- [x] ");
            inProg = true;
            if (Todo.HasValue)
            {
                // no nothing
            }
            else if (!CodeBy.HasValue)
            {
                if (CheckBy.HasValue)
                {
                    msg += " - **TODO:** This item is marked as **DONE** but **CodeBy:** is not declared\r";
                }
                else
                {
                    msg += " - **TODO:** This item is marked as **DONE** but **CodeBy:** and **CheckBy:** are not declared\r";
                }
            }
            else if (!CheckBy.HasValue && !TestBy.HasValue)
            {
                // With both CheckBy and TestBy missing, the item goes to the "Not Checked or
                // Tested" bucket.
                toCheck = true;
                toTest = true;
                inProg = false;
            }
            else if (!CheckBy.HasValue)
            {
                toCheck = true;
                inProg = false;
            }
            else if (!TestBy.HasValue)
            {
                toTest = true;
                inProg = false;
            }
            else
            {
                inProg = false;
            }
        }
        else
        {
            item.Append("- [ ] ");
        }
        // ItemName comes from the base attribute.
        item.Append(ItemName);
        if (Description is not null) { item.Append(" - " + Description); }
        item.AppendNL();
        StringBuilder details = new();

        // Builds one comma-joined line. Example: CodeBy "a","b" and TestBy "c" yields "**CodeBy:**
        // a, b, **TestBy:** c" after the trim below.
        if (CodeBy.HasValue)
        {
            details.Append("**CodeBy:** ");
            foreach (string dev in CodeBy.Values)
            {
                details.Append($"{dev}, ");
            }
        }
        if (CheckBy.HasValue)
        {
            details.Append("**CheckBy:** ");
            foreach (string dev in CheckBy.Values)
            {
                details.Append($"{dev}, ");
            }
        }
        if (TestBy.HasValue)
        {
            details.Append("**TestBy:** ");
            foreach (string dev in TestBy.Values)
            {
                details.Append($"{dev}, ");
            }
        }
        if (DocBy.HasValue)
        {
            details.Append("**DocBy:** ");
            foreach (string dev in DocBy.Values)
            {
                details.Append($"{dev}, ");
            }
        }
        if (details.Length > 0)
        {
            item.Append(" - ");
            // Removes the final ", " added by the last loop.
            details.Length -= 2;
            item.AppendNL(details);
        }
        foreach (string action in Done.Values)
        {
            item.AppendNL(" - **DONE:** " + action);
        }
        item.Append(msg);
        foreach (string action in Todo.Values)
        {
            item.AppendNL(" - **TODO**: " + action);
        }
        if (Detail is not null)
        {
            item.AppendNL().AppendNL(Detail).AppendNL();
        }
        // Trailing newlines are trimmed so the caller's AppendNL alone controls spacing between
        // entries.
        return item.ToString().TrimEnd();
    }
    internal string? Description { get; set; }
    internal string? Detail { get; set; }
}
/// <summary>
/// An ordered list of strings that skips null values and, by default, duplicates.
/// </summary>
public class DevList
{
    public List<string> Values { get; } = [];
    /// <summary>
    /// Example: ["a","b"] becomes "a, b, " and then "a, b" after the last two characters are cut;
    /// an empty list gives "".
    /// </summary>
    public string CommaSeparatedValues =>
        Values.Count > 0 ?
        string.Join("", Values.Select(v => v + ", ").ToArray())[..^2]
        : string.Empty;
    public bool HasValue => Values.Count > 0;
    /// <summary>
    /// Duplicate detection uses List.Contains, so the comparison is ordinal and case-sensitive.
    /// </summary>
    public void Add(string? value, bool removeDuplicates = true)
    {
        if (value is null) { return; }
        if (removeDuplicates && Values.Contains(value)) { return; }
        Values.Add(value);
    }
}
/// <summary>
/// Arbitrary text string added to DevStatus
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class DevStatusAttribute : DevBaseAttribute
{
    /// <summary>
    /// Name can be specified in the attribute following the devItem argument
    /// If devItem is of Enum type, name will be showm as EnumType(value)
    /// </summary>
    /// <param name="devItem"></param>
    /// <param name="fileLine"></param>
    /// <param name="filePath"></param>
    public DevStatusAttribute(object devItem,
        string? status1 = default, string? status2 = default, string? status3 = default,
        string? status4 = default, string? status5 = default, string? status6 = default,
        string? status7 = default, string? status8 = default, string? status9 = default,
        int priority = 0, int ws = 0, int dateOfCode = 0,
        [System.Runtime.CompilerServices.CallerLineNumber] int fileLine = 0,
    [System.Runtime.CompilerServices.CallerFilePath] string filePath = "")
    {
        FilePath = filePath;
        FileLine = fileLine;
        (Priority, Ws, DateOfCode) = (priority, ws, dateOfCode);
        // The item plus up to nine statuses are handed to the base SaveArgs; Priority, Ws and
        // DateOfCode are not part of them.
        SaveArgs(devItem, status1, status2, status3, status4, status5, status6, status7, status8, status9);
    }
    // Author, Status and codeby are typed object so that positional calls of strings keep the first constructor.
    public DevStatusAttribute(object devItem, object Author, object Status,
        [System.Runtime.CompilerServices.CallerLineNumber] int fileLine = 0,
        [System.Runtime.CompilerServices.CallerFilePath] string filePath = "")
    {
        FilePath = filePath;
        FileLine = fileLine;
        SaveArgs(devItem, Author, Status);
    }
    public DevStatusAttribute(object status, object codeby, string sogen, string testby, string tested, string document,
        string dStatus, string asT2, string seqPart, string reg,
        [System.Runtime.CompilerServices.CallerLineNumber] int fileLine = 0,
        [System.Runtime.CompilerServices.CallerFilePath] string filePath = "")
    {
        FilePath = filePath;
        FileLine = fileLine;
        // CodeBy and TestBy are given labelled prefixes, while a null value stays null instead of
        // becoming a bare label.
        SaveArgs(status, codeby is null ? null : "CodeBy: " + codeby, sogen, testby is null ? null : "TestBy: " + testby,
            tested, document, dStatus, asT2, seqPart, reg);
    }
    internal int Priority { get; }
    internal int Ws { get; }
    internal int DateOfCode { get; }
    /// <summary>
    /// When more than one argument is stored and the first is an enum value, the label names it.
    /// Example: Color.Red turns "[DevStatus] on " into "[DevStatus(Color.Red)] on ".
    /// </summary>
    public override string ToString()
    {
        string rc = base.ToString();
        if (Args is not null && Args.Count > 1)
        {
            Type t = Args[0].GetType();
            if (t.IsEnum)
            {
                rc = rc.Replace("[DevStatus] on ", $"[DevStatus({t.Name}.{Args[0]})] on ");
            }
        }
        return rc;
    }
}
