/*
 * Counts nested entries into a view update tied either to a host (廣) or to an owner (爂). Enter
 * notifies the host or the base object, raises the nesting count and, on the first Auto entry or
 * any Force entry, passes the owner's __nd3d5aef8d9089b9a45e08a37(this) result to 㑹.sl. Each Run
 * and RunAsync variant pairs Enter with __nd3d5aef8d9089b9a45e08a37(true) in a finally block,
 * while 寂 and 尛 split that pair so an async caller can enter and leave around awaited work.
 */
using System;
using System.Threading.Tasks;

namespace SpreadsheetGear
{
internal sealed partial class ViewUpdateScope : ᡐ
{
    /// <summary>
    /// A plain cast, so a scope of any other type throws InvalidCastException.
    /// </summary>
    internal static ViewUpdateScope From(ᡐ scope) { return (ViewUpdateScope) scope; }

    internal 廣 Host
    {
        get { return (廣) this.__nbc987b8a2ef6c371173c3c4c; }
    }

    internal 爂 Owner
    {
        get { return (爂) base.__n31bf2dd0fe11c38dfb1669b9(); }
    }

    /// <summary>
    /// The host constructor passes a null owner to the base and the owner constructor a null host,
    /// which decides the branch Enter takes.
    /// </summary>
    internal ViewUpdateScope(廣 host) : base(false, (コ) host, (㙃) null) { }
    internal ViewUpdateScope(爂 owner) : base(false, (コ) null, owner) { }
    internal void Enter(ᡐ.__nd4fe012e34da90638e4e5613 mode = ᡐ.__nd4fe012e34da90638e4e5613.Auto)
    {
        廣 host = this.Host;
        if (host != null)
        {
            host.嶌();
        }
        else
        {
            base.__n31bf2dd0fe11c38dfb1669b9().__nbc987b8a2ef6c371173c3c4c();
        }
        this.__nd3d5aef8d9089b9a45e08a37++;
        // Force always makes the call; Auto makes it only at nesting depth 1; any other mode never
        // does.
        if (mode == ᡐ.__nd4fe012e34da90638e4e5613.Force ||
                (this.__nd3d5aef8d9089b9a45e08a37 == 1 && mode == ᡐ.__nd4fe012e34da90638e4e5613.Auto))
        {
            㑹.sl(((㙃) this.Owner).__nd3d5aef8d9089b9a45e08a37(this));
        }
    }
    internal void Run(Action action,
                ᡐ.__nd4fe012e34da90638e4e5613 
                mode = ᡐ.__nd4fe012e34da90638e4e5613.Auto)
    {
        this.Enter(mode);
        try
        {
            action();
        }
        finally
        {
            this.__nd3d5aef8d9089b9a45e08a37(true);
        }
    }
    internal Task RunAsync(Action action)
    {
        this.Enter();
        try
        {
            action();
        }
        finally
        {
            this.__nd3d5aef8d9089b9a45e08a37(true);
        }
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }
    internal Task RunAsync(Func<Task> action)
    {
        this.Enter();
        Task task;
        try
        {
            // The task returned by action is handed to 㑹.sl rather than awaited here, and the
            // scope is left as soon as action returns.
            㑹.sl(action());
            task = __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
        }
        finally
        {
            this.__nd3d5aef8d9089b9a45e08a37(true);
        }
        return task;
    }
    internal override Task 寂(ᡐ.__nd4fe012e34da90638e4e5613 mode)
    {
        this.Enter(mode);
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }
    internal override async Task 尛()
    {
        // Only at depth 1 is 摳(this, true, true) awaited before
        // __nd3d5aef8d9089b9a45e08a37(false); deeper levels skip it.
        if (this.__nd3d5aef8d9089b9a45e08a37 == 1)
        {
            await this.__n31bf2dd0fe11c38dfb1669b9().摳(this, true, true);
        }
        this.__nd3d5aef8d9089b9a45e08a37(false);
    }
}}
