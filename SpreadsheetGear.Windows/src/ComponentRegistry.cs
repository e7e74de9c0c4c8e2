/*
 * Tracks dialog components for one host and creates them by reflection. Types are registered once
 * in a static map keyed by simple type name. A lookup that misses asks the host to load more
 * through fzf() and then tries again. New components are built through a constructor that takes
 * the host's workbook set. Only cpd(IDialogComponent) adds to the list, and it first removes any
 * component of the same runtime type, so the list holds one per type. Events go to the listed
 * components in list order.
 */
using SpreadsheetGear;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

internal partial class ComponentRegistry
{
    /// <summary>
    /// Shared by every registry. Keyed by Type.Name without a namespace, so two types with the same
    /// simple name share one slot and the first one registered wins.
    /// </summary>
    private static readonly Dictionary<string, Type> registeredTypes = new Dictionary<string, Type>();
    private 爂 host;
    private List<IDialogComponent> components;

    internal ComponentRegistry(爂 owner)
    {
        host = owner;
        components = new List<IDialogComponent>();
    }

    /// <summary>
    /// Replaces by exact runtime type: an existing component of that type is removed and the new
    /// one is appended at the end.
    /// </summary>
    internal void cpd(IDialogComponent component)
    {
        IDialogComponent existing = cpd(component.GetType());
        if (existing != null)
        {
            cpg(existing);
        }
        components.Add(component);
    }

    internal static void cpe(Type type)
    {
        string name = type.Name;
        if (!registeredTypes.ContainsKey(name))
        {
            registeredTypes.Add(name, type);
        }
    }

    /// <summary>
    /// Walks from the last component to the first. Counting down keeps the remaining indices valid
    /// if a call removes its own component. An empty list does nothing.
    /// </summary>
    internal void cpf()
    {
        int num = ComponentCount();
        while (num-- > 0)
        {
            components[num].__nc7445d8d9791d5c6b618d16d();
        }
    }

    /// <summary>
    /// Always creates a fresh instance, even when one of that type is already listed, and does not
    /// add it to the list.
    /// </summary>
    internal IDialogComponent cpe(string typeName)
    {
        return CreateComponent(cpg(typeName, true));
    }

    internal 妬 cpd(string typeName)
    {
        return (妬)(object)cpe(typeName);
    }

    internal IDialogComponent cpd(Type type)
    {
        for (int i = 0; i < ComponentCount(); i++)
        {
            IDialogComponent component = components[i];
            if (component.GetType() == type)
            {
                return component;
            }
        }
        return null;
    }

    internal Type cpg(string typeName)
    {
        registeredTypes.TryGetValue(typeName, out var value);
        return value;
    }

    /// <summary>
    /// On a miss, asks the host via fzf() and looks again. Any exception there is swallowed. The
    /// message is sent only when reportFailure is set and a debugger is attached. Returns null if
    /// the name is still unknown.
    /// </summary>
    internal Type cpg(string typeName, bool reportFailure)
    {
        Type type = cpg(typeName);
        if (type == null)
        {
            try
            {
                Host().fzf();
                type = cpg(typeName);
            }
            catch
            {
                if (reportFailure && Debugger.IsAttached)
                {
                    Host().棸("Unable to load SpreadsheetGear.Windows.Forms.Integration.dll which contains Windows Forms and WPF integration capabilities.");
                }
            }
        }
        return type;
    }

    internal List<string> cph()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < ComponentCount(); i++)
        {
            list.Add(components[i].__nb1fc52e581a17bb45e0b942f());
        }
        return list;
    }

    internal void cpg(IDialogComponent component)
    {
        components.Remove(component);
    }

    /// <summary>
    /// Stops at the first exception and ignores it, so names after a failing one are not processed.
    /// Unknown names just yield null.
    /// </summary>
    internal void cpg(object target, List<string> typeNames)
    {
        try
        {
            foreach (string item in typeNames)
            {
                cpg(target, item, false);
            }
        }
        catch (Exception)
        {
        }
    }

    internal IDialogComponent cpg(object target, string typeName, bool reportFailure)
    {
        return cpg(target, typeName, null, reportFailure);
    }

    internal IDialogComponent cpg(object target, Type type)
    {
        return cpg(target, type, null);
    }

    internal IDialogComponent cpg(object target, string typeName, ComponentOptions options, bool reportFailure)
    {
        Type type = cpg(typeName, reportFailure);
        if (type == null)
        {
            return null;
        }
        return cpg(target, type, options);
    }

    /// <summary>
    /// A new component gets options first, then the target, and is not added to the list. An
    /// existing one gets options, then __n31bf2dd0fe11c38dfb1669b9() in place of the target.
    /// </summary>
    internal IDialogComponent cpg(object target, Type type, ComponentOptions options)
    {
        IDialogComponent component = cpd(type);
        if (component == null)
        {
            component = CreateComponent(type);
            if (options != null)
            {
                component.__nd3d5aef8d9089b9a45e08a37(options);
            }
            component.__nd3d5aef8d9089b9a45e08a37(target);
            return component;
        }
        if (options != null)
        {
            component.__nd3d5aef8d9089b9a45e08a37(options);
        }
        component.__n31bf2dd0fe11c38dfb1669b9();
        return component;
    }

    internal void cpg(object sender, 炞 args)
    {
        for (int i = 0; i < ComponentCount(); i++)
        {
            components[i].__nd3d5aef8d9089b9a45e08a37(sender, args);
        }
    }

    /// <summary>
    /// Calls each component in turn and awaits nothing they return.
    /// </summary>
    internal Task cpg(ᡐ context, object sender, 㓟 args)
    {
        for (int i = 0; i < ComponentCount(); i++)
        {
            components[i].__nd3d5aef8d9089b9a45e08a37(context, sender, args);
        }
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }

    [SpecialName]
    private int ComponentCount()
    {
        return components.Count;
    }

    [SpecialName]
    private 爂 Host()
    {
        return host;
    }

    [SpecialName]
    private IWorkbookSet WorkbookSet()
    {
        return Host().__nd3d5aef8d9089b9a45e08a37;
    }

    /// <summary>
    /// Looks up an instance constructor, public or not, whose single parameter fits the runtime
    /// type of the workbook set, then invokes it with that set.
    /// </summary>
    private IDialogComponent CreateComponent(Type type)
    {
        object[] parameters = new object[1] { WorkbookSet() };
        Type[] types = new Type[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            types[i] = parameters[i].GetType();
        }
        return (IDialogComponent)type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null).Invoke(parameters);
    }
}
