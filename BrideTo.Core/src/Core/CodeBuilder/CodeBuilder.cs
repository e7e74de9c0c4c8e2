/*
 * Wraps an ILGenerator for building method bodies. Only the Call overloads that take a method name
 * look the method up by reflection and emit a call instruction; the CbMethod Call, every Load and
 * Store write a debug trace and emit nothing. Call with a CbMethod sends each argument through
 * Load(object), which picks a typed Load by runtime type. Test runs a fixed sequence of these
 * calls, showing which overload each kind of argument reaches.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using BrideTo.Data;

namespace BrideTo.Core.CodeBuilder
{
	internal class CodeBuilder
    {
        internal readonly ILGenerator Generator;

        private static bool[] TestBools = new bool[] { true, true, true };
        private static Aval TestAval = new Aval("string");

		internal void Test(Apl apl)
		{
			var cb = this;
			var __Apl = new CbLoc<Apl>("Apl");
			var __code = new CbLoc<int>("Local1");
			var __max = new CbLoc<int[]>("Local2");

			var __Left = new CbLoc<Aval>("Left");
			var __Right = new CbLoc<Aval>("Right");
			var __Result = new CbLoc<Aval>("Res");

			var __A11 = new CbArg<Aval>("arg1");
			var __A12 = new CbArg<int>("arg2");
			var __F13 = new CbField<Prim.DSF>("Fn");
			var __F14 = new CbField<bool[]>("Mask");
			var __F15 = new CbField<Aval>("Value");
			var __S16 = new CbStatic<bool[]>(new bool[] { false, true });
			var __S17 = new CbStatic<int[]>(new [] { 10, 20 });
			var __S18 = new CbStatic<Aval>(new Aval(10));

			var __Method1 = new CbMethod("Foo", typeof(int), typeof(int[]));
			var __Method2 = new CbMethod("Goo", typeof(Aval), typeof(Aval));

			Debug.WriteLine("Test");

			cb.Call(__Method1, __code, __max);
			cb.Call(__Method1, 10, __max);
			// An enum constant is boxed into the params array and reaches Load(Enum) through
			// Load(object).
			cb.Call(__Method1, Prim.DSF.PLUS, __max);
			cb.Call(__Method1, 10, new int[] { 100, 200 });

			cb.Call(__Method2, __Left, __Right);
			cb.Store(__Result);
			cb.Call(__Method2, __Left, __S18);
			cb.Store(__Result);

			// These calls bind at compile time: descriptors pick the generic overload for their
			// kind, and literals pick the typed overloads.
			Load(__Apl);
			Load(__code);
			Load(__max);
			Load(__A11);
			Load(__A12);
			Load(__F13);
			Load(__F14);
			Load(__F15);
			Load(false);
			Load(10);
			Load("string");
			Load(1.1);
			Load(__S16);
			Load(__S17);
			Load(__S18);

			Store(__code);
			Store(__F15);

			apl.XJNS(true, TestBools);
			Test2(true, TestBools);
			Test2(true, new [] { true, false, true, false });
			Test3(TestAval);
			Test4(TestAval);
		}

		internal void Test2(bool demote, params bool[] args)
		{
			Debug.WriteLine(args);
        }

        internal void Test3(Aval av)
        {
	        Debug.WriteLine(av);
        }

        internal static void Test4(Aval av)
        {
	        Debug.WriteLine(av);
        }

        internal CodeBuilder(ILGenerator generator)
        {
            Generator = generator;
        }

        internal void Call(CbMethod method, params object[] args)
        {
	        Debug.WriteLine("Begin call...");
	        foreach (var arg in args)
	        {
		        Debug.Write("  ");
		        // The argument is statically object, so this always binds to Load(object), which
		        // does the typed dispatch at run time.
		        Load(arg);
	        }
	        Debug.WriteLine($"  Call {method}");
        }

        internal void Call(string method, Type[] parameters = null)
        {
            Call(typeof(Apl), method, parameters);
        }

        internal void Call(Type type, string method, Type[] parameters = null)
        {
			MethodInfo methodInfo;
			// A name-only lookup finds public methods only and throws AmbiguousMatchException when
			// the name is overloaded; passing parameter types selects one overload exactly. The
			// single-argument Call overload searches Apl.
			if (parameters != null) methodInfo = type.GetMethod(method, parameters);
			else methodInfo = type.GetMethod(method);

			Generator.Emit(OpCodes.Call, methodInfo);
        }

        internal void Load<T>(CbArg<T> arg)
        {
	        Debug.WriteLine($"Load({arg})");
        }
        
        internal void Load<T>(CbField<T> arg)
        {
	        Debug.WriteLine($"Load({arg})");
        }
        
        internal void Load<T>(CbLoc<T> arg)
        {
	        Debug.WriteLine($"Load({arg})");
        }

        internal void Load<T>(CbStatic<T> where)
        {
	        Debug.WriteLine($"Load<T>(CbStatic<T> {where})");
        }

        internal void Load(bool where)
        {
	        Debug.WriteLine($"Load(bool {where})");
        }


        internal void Load(int where)
        {
	        Debug.WriteLine($"Load(int {where})");
        }

        internal void Load(Enum where)
        {
	        Debug.WriteLine($"Load(Enum {where})");
        }
        
        internal void Load(double where)
        {
	        Debug.WriteLine($"Load(double {where})");
        }
        
        internal void Load(string where)
        {
	        Debug.WriteLine("Load(string " + where + ")");
        }

        internal void Load(object what)
        {
	        // Descriptors are tested first, so a CbWhere is traced by its own ToString instead of
	        // falling through to the generic object line.
	        if (what is CbWhere w) { Debug.WriteLine($"Load({w})"); return; }
	        if (what is int i) { Load(i); return; }
	        if (what is double d) { Load(d); return; }
	        if (what is bool b) { Load(b); return; }
	        // char and byte have no overload of their own and convert implicitly to int, so they
	        // are traced as ints, for example 'A' as Load(int 65).
	        if (what is char c) { Load(c); return; }
	        if (what is byte y) { Load(y); return; }
	        if (what is string s) { Load(s); return; }
	        if (what is Enum e) { Load(e); return; }
	        // Any other value, such as an int[] passed to Call, ends here.
	        Debug.WriteLine($"Load(object {what})");
        }

        internal void Store<T>(T where)
        {
	        Debug.WriteLine($"Store<T>({where}");
        }
    }
}
