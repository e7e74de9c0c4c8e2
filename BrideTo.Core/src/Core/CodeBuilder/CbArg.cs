/*
 * Lightweight descriptors for code generation. Each CbWhere subclass records a name and the CLR
 * type of where a value comes from (argument, field, local or constant) and overrides exactly one
 * of the four Is* flags. CbMethod names a method together with its parameter types. Subclasses
 * carry the type through their generic parameter, and their ToString output feeds the debug traces
 * that CodeBuilder writes.
 */
using System;

namespace BrideTo.Core.CodeBuilder
{
    internal class CbArg<T> : CbWhere
    {
        internal CbArg(string name) : base (name, typeof(T)) { }

        public override string ToString() => $"CbArg<{Type}>({Name})";

        internal override bool IsArg => true;
    }

    internal class CbField<T> : CbWhere
    {
        internal CbField(string name) : base(name, typeof(T)) { }

        public override string ToString() => $"CbField<{Type}>({Name})";

        internal override bool IsField => true;
    }

    internal class CbLoc<T> : CbWhere
    {
        internal CbLoc(string name) : base(name, typeof(T)) { }

        public override string ToString() => $"CbLoc<{Type}>({Name})";

        internal override bool IsLoc => true;
    }

    internal class CbMethod
    {
        internal string Name;
        internal Type[] Args;

        internal CbMethod(string name, params Type[] args)
        {
            Name = name;
            Args = args;
        }

        public override string ToString()
        {
            var str = new System.Text.StringBuilder();
            str.Append($"CbMethod:{Name}(");
            foreach (var arg in Args) str.Append($"{arg}, ");
            // Drops the separator left after the last argument, so Foo with int and int[] prints
            // as CbMethod:Foo(System.Int32, System.Int32[]); with no arguments nothing is removed.
            if (Args.Length != 0) str.Length -= 2;
            str.Append(')');
            return str.ToString();
        }
    }

    internal class CbStatic<T> : CbWhere
    {
        internal readonly T Value;

        /// <summary>
        /// An unnamed constant keeps Name null, which ToString uses to leave out the name part.
        /// </summary>
        internal CbStatic(T value)
        : base(null, typeof(T)) { Value = value; }

        internal CbStatic(string name, T value) 
            : base(name, typeof(T)) { Value = value; }

        public override string ToString()
        {
	        if (Name != null) return $"CbStatic:{Name}({Value})";
	        return $"CbStatic({Value})";
        }

        internal override bool IsStatic => true;
    }

    internal class CbWhere
    {
        internal string Name;
        internal Type Type;

        internal CbWhere(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        internal virtual bool IsArg => false;

        internal virtual bool IsField => false;

        internal virtual bool IsLoc => false;

        internal virtual bool IsStatic => false;
    }
}
