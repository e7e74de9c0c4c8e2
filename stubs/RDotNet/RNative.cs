// Stand-in for the R.NET library (not served): written from its callers, BrideTo.Core's ⎕RNET and AlbeTix.RNet.
// R's C API in libR.so (R_HOME/lib/libR.so, Debian's r-base-core) and the copying of values into and out of R. Every
// call here runs on the engine's R thread: R is embedded once per process and is not thread-safe.
using System.Runtime.InteropServices;
using RDotNet.Internals;

namespace RDotNet;

internal static unsafe class RNative
{
	private const string Lib = "R";
	private static IntPtr lib;
	internal static IntPtr GlobalEnv, Nil, Unbound, NaString;

	static RNative() => NativeLibrary.SetDllImportResolver(typeof(RNative).Assembly, (name, _, _) => name == Lib ? Load() : IntPtr.Zero);

	private static IntPtr Load() => lib != IntPtr.Zero ? lib
		: lib = NativeLibrary.Load(Path.Combine(Environment.GetEnvironmentVariable("R_HOME") ?? "/usr/lib/R", "lib", "libR.so"));

	private static IntPtr Var(string name) => NativeLibrary.GetExport(Load(), name);

	/// <summary>Starts R without its signal handlers (the runtime owns them) and without its C stack check, which
	/// measures the process's main thread and not the R thread. R reads R_HOME from the native environment.</summary>
	internal static void Start()
	{
		setenv("R_HOME", Environment.GetEnvironmentVariable("R_HOME") ?? "/usr/lib/R", 1);
		*(int*)Var("R_SignalHandlers") = 0;
		string[] args = ["R", "--quiet", "--no-save", "--vanilla"];
		Rf_initialize_R(args.Length, args);
		*(nuint*)Var("R_CStackLimit") = nuint.MaxValue;
		setup_Rmainloop();
		GlobalEnv = *(IntPtr*)Var("R_GlobalEnv");
		Nil = *(IntPtr*)Var("R_NilValue");
		Unbound = *(IntPtr*)Var("R_UnboundValue");
		NaString = *(IntPtr*)Var("R_NaString");
	}

	/// <summary>Parses the text and evaluates its statements in env: the last value, left protected (one).</summary>
	internal static IntPtr Eval(string text, IntPtr env)
	{
		IntPtr exprs = Rf_protect(R_ParseVector(Rf_protect(ToR(new CharacterVector([text]))), -1, out int status, Nil));
		if (status != 1)
		{
			Rf_unprotect(2);
			throw new ArgumentException($"R could not parse: {text}");
		}
		IntPtr result = Nil;
		for (int i = 0; i < Rf_length(exprs); i++)
		{
			result = R_tryEval(VECTOR_ELT(exprs, i), env, out int error);
			if (error != 0)
			{
				Rf_unprotect(2);
				throw new InvalidOperationException(ErrorMessage());
			}
		}
		Rf_unprotect(2);
		return Rf_protect(result);
	}

	private static string ErrorMessage()
	{
		IntPtr message = R_tryEval(Rf_protect(Rf_lang1(Rf_install("geterrmessage"))), GlobalEnv, out _);
		Rf_unprotect(1);
		return Text(STRING_ELT(message, 0)).Trim();
	}

	/// <summary>The value of a variable seen from R's global environment, with a promise forced; null if none.</summary>
	internal static SymbolicExpression Get(string name)
	{
		IntPtr value = Rf_findVar(Rf_install(name), GlobalEnv);
		if (value == Unbound) return null;
		if (TYPEOF(value) == 5) value = R_tryEval(value, GlobalEnv, out _);
		Rf_protect(value);
		var copy = FromR(value);
		Rf_unprotect(1);
		return copy;
	}

	internal static void Set(string name, SymbolicExpression value, IntPtr env)
	{
		IntPtr sexp = Rf_protect(ToR(value));
		Rf_defineVar(Rf_install(name), sexp, env);
		Rf_unprotect(1);
	}

	private static string Text(IntPtr charsxp) => charsxp == NaString ? null : Marshal.PtrToStringUTF8(Rf_translateCharUTF8(charsxp));

	/// <summary>Copies an R value with its attributes into .NET; a value that is no vector of the kinds read here has
	/// no elements.</summary>
	internal static SymbolicExpression FromR(IntPtr sexp)
	{
		int type = TYPEOF(sexp), n = Rf_length(sexp);
		Array values;
		switch (type)
		{
			case 10:
				var logical = new int[n];
				if (n > 0) Marshal.Copy(LOGICAL(sexp), logical, 0, n);
				values = Array.ConvertAll(logical, b => b != 0);
				break;
			case 13:
				var integers = new int[n];
				if (n > 0) Marshal.Copy(INTEGER(sexp), integers, 0, n);
				values = integers;
				break;
			case 14:
				var reals = new double[n];
				if (n > 0) Marshal.Copy(REAL(sexp), reals, 0, n);
				values = reals;
				break;
			case 24:
				var raw = new byte[n];
				if (n > 0) Marshal.Copy(RAW(sexp), raw, 0, n);
				values = raw;
				break;
			case 16:
				values = Enumerable.Range(0, n).Select(i => Text(STRING_ELT(sexp, i))).ToArray();
				break;
			case 19:
				values = Enumerable.Range(0, n).Select(i => FromR(VECTOR_ELT(sexp, i))).ToArray();
				break;
			default:
				values = null;
				break;
		}
		var attributes = new Dictionary<string, SymbolicExpression>();
		for (IntPtr a = ATTRIB(sexp); a != Nil; a = CDR(a))
			attributes[Text(PRINTNAME(TAG(a)))] = FromR(CAR(a));
		return new SymbolicExpression((SymbolicExpressionType)type, values, attributes);
	}

	/// <summary>Makes the R value of a .NET one, attributes included; the result is not protected.</summary>
	internal static IntPtr ToR(SymbolicExpression value)
	{
		if (value?.values == null) return Nil;
		int n = value.values.Length;
		IntPtr sexp = Rf_protect(Rf_allocVector((int)value.Type, n));
		switch (value.values)
		{
			case bool[] logical:
				var p = (int*)LOGICAL(sexp);
				for (int i = 0; i < n; i++) p[i] = logical[i] ? 1 : 0;
				break;
			case int[] integers when n > 0:
				Marshal.Copy(integers, 0, INTEGER(sexp), n);
				break;
			case double[] reals when n > 0:
				Marshal.Copy(reals, 0, REAL(sexp), n);
				break;
			case byte[] raw when n > 0:
				Marshal.Copy(raw, 0, RAW(sexp), n);
				break;
			case string[] strings:
				for (int i = 0; i < n; i++) SET_STRING_ELT(sexp, i, strings[i] == null ? NaString : Rf_mkCharCE(strings[i], 1));
				break;
			case SymbolicExpression[] items:
				for (int i = 0; i < n; i++) SET_VECTOR_ELT(sexp, i, ToR(items[i]));
				break;
		}
		foreach (var (name, attribute) in value.attributes)
		{
			IntPtr a = Rf_protect(ToR(attribute));
			Rf_setAttrib(sexp, Rf_install(name), a);
			Rf_unprotect(1);
		}
		Rf_unprotect(1);
		return sexp;
	}

	[DllImport("libc")] private static extern int setenv(string name, string value, int overwrite);
	[DllImport(Lib)] private static extern void Rf_initialize_R(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] argv);
	[DllImport(Lib)] private static extern void setup_Rmainloop();
	[DllImport(Lib)] private static extern IntPtr R_ParseVector(IntPtr text, int n, out int status, IntPtr srcfile);
	[DllImport(Lib)] private static extern IntPtr R_tryEval(IntPtr expression, IntPtr env, out int error);
	[DllImport(Lib)] internal static extern IntPtr Rf_protect(IntPtr sexp);
	[DllImport(Lib)] internal static extern void Rf_unprotect(int n);
	[DllImport(Lib)] private static extern IntPtr Rf_install([MarshalAs(UnmanagedType.LPUTF8Str)] string name);
	[DllImport(Lib)] private static extern IntPtr Rf_lang1(IntPtr function);
	[DllImport(Lib)] private static extern void Rf_defineVar(IntPtr symbol, IntPtr value, IntPtr env);
	[DllImport(Lib)] private static extern IntPtr Rf_findVar(IntPtr symbol, IntPtr env);
	[DllImport(Lib)] private static extern int TYPEOF(IntPtr sexp);
	[DllImport(Lib)] private static extern int Rf_length(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr LOGICAL(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr INTEGER(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr REAL(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr RAW(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr STRING_ELT(IntPtr sexp, nint i);
	[DllImport(Lib)] private static extern IntPtr VECTOR_ELT(IntPtr sexp, nint i);
	[DllImport(Lib)] private static extern void SET_STRING_ELT(IntPtr sexp, nint i, IntPtr value);
	[DllImport(Lib)] private static extern IntPtr SET_VECTOR_ELT(IntPtr sexp, nint i, IntPtr value);
	[DllImport(Lib)] private static extern IntPtr Rf_translateCharUTF8(IntPtr charsxp);
	[DllImport(Lib)] private static extern IntPtr Rf_mkCharCE([MarshalAs(UnmanagedType.LPUTF8Str)] string text, int encoding);
	[DllImport(Lib)] private static extern IntPtr Rf_allocVector(int type, nint length);
	[DllImport(Lib)] private static extern IntPtr Rf_setAttrib(IntPtr sexp, IntPtr name, IntPtr value);
	[DllImport(Lib)] private static extern IntPtr ATTRIB(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr CAR(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr CDR(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr TAG(IntPtr sexp);
	[DllImport(Lib)] private static extern IntPtr PRINTNAME(IntPtr sexp);
}
