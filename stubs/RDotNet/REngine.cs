// Stand-in for the R.NET library (not served): written from its callers, BrideTo.Core's ⎕RNET and AlbeTix.RNet.
// The embedded R engine and the values made for it. R runs on one thread of its own, which the engine starts with R and
// hands every call to R; values are copied into and out of R (RNative).
using System.Collections;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace RDotNet;

public class REngine
{
	private static REngine instance;
	private readonly BlockingCollection<Action> calls = new();
	private Thread thread;
	private bool started;

	private REngine()
	{
	}

	/// <summary>Names the R installation folder (R's home) for Initialize, as R_HOME in the process's variables.</summary>
	public static void SetEnvironmentVariables(string rHome) => Environment.SetEnvironmentVariable("R_HOME", rHome);

	/// <summary>The engine of the process: R can be embedded once only.</summary>
	public static REngine GetInstance() => instance ??= new REngine();

	/// <summary>Starts R (once: R can be embedded once per process) on the engine's thread.</summary>
	public void Initialize()
	{
		lock (calls)
		{
			if (thread == null)
			{
				thread = new Thread(() => { foreach (var call in calls.GetConsumingEnumerable()) call(); }, 64 << 20)
					{ IsBackground = true, Name = "R" };
				thread.Start();
			}
		}
		Post(() =>
		{
			if (!started) RNative.Start();
			return started = true;
		});
	}

	/// <summary>Evaluates R statements in R's global environment; the value of the last, copied out of R.</summary>
	public SymbolicExpression Evaluate(string statement) => OnR(() =>
	{
		var result = RNative.FromR(RNative.Eval(statement, RNative.GlobalEnv));
		RNative.Rf_unprotect(1);
		return result;
	});

	/// <summary>The value of an R variable, copied out of R.</summary>
	public SymbolicExpression GetSymbol(string name)
		=> OnR(() => RNative.Get(name) ?? throw new ArgumentException($"object '{name}' not found"));

	/// <summary>Assigns a value, with its attributes, to an R variable in R's global environment.</summary>
	public void SetSymbol(string name, SymbolicExpression expression) => OnR(() =>
	{
		RNative.Set(name, expression, RNative.GlobalEnv);
		return true;
	});

	/// <summary>Runs the call on the R thread, once R is started, and waits for it.</summary>
	internal T OnR<T>(Func<T> call) => started ? Post(call) : throw new InvalidOperationException("R is not started: call Initialize first.");

	private T Post<T>(Func<T> call)
	{
		T result = default;
		ExceptionDispatchInfo error = null;
		using var done = new ManualResetEventSlim();
		calls.Add(() =>
		{
			try
			{
				result = call();
			}
			catch (Exception e)
			{
				error = ExceptionDispatchInfo.Capture(e);
			}
			finally
			{
				done.Set();
			}
		});
		done.Wait();
		error?.Throw();
		return result;
	}
}

/// <summary>The values made for the engine: held here until SetSymbol hands them to R.</summary>
public static class REngineExtension
{
	/// <summary>A data frame made by R's data.frame from the columns (arrays), with the names and its options.</summary>
	public static DataFrame CreateDataFrame(this REngine engine, IEnumerable[] columns, string[] columnNames, string[] rowNames,
		bool checkRows, bool checkNames, bool stringsAsFactors)
	{
		var list = new GenericVector(engine, columns.Length);
		for (int c = 0; c < columns.Length; c++)
			list[c] = columns[c] switch
			{
				string[] strings => new CharacterVector(strings),
				int[] integers => new IntegerVector(integers),
				double[] reals => new NumericVector(reals),
				var other => new LogicalVector(other.Cast<bool>().ToArray())
			};
		list.attributes["names"] = new CharacterVector(columnNames);
		return engine.OnR(() =>
		{
			IntPtr env = RNative.Eval("new.env()", RNative.GlobalEnv);
			try
			{
				RNative.Set(".columns", list, env);
				RNative.Set(".rows", rowNames == null ? null : new CharacterVector(rowNames), env);
				var frame = RNative.FromR(RNative.Eval($"data.frame(.columns, row.names = .rows, check.rows = {R(checkRows)}, " +
					$"check.names = {R(checkNames)}, stringsAsFactors = {R(stringsAsFactors)})", env)).AsDataFrame();
				RNative.Rf_unprotect(1);
				return frame;
			}
			finally
			{
				RNative.Rf_unprotect(1);
			}
		});
	}

	private static string R(bool value) => value ? "TRUE" : "FALSE";

	public static CharacterVector CreateCharacter(this REngine engine, string value) => new([value]);

	public static CharacterVector CreateCharacterVector(this REngine engine, IEnumerable<string> vector) => new(vector.ToArray());

	public static CharacterMatrix CreateCharacterMatrix(this REngine engine, string[,] matrix) => new(matrix);

	public static IntegerVector CreateInteger(this REngine engine, int value) => new([value]);

	public static IntegerVector CreateIntegerVector(this REngine engine, IEnumerable<int> vector) => new(vector.ToArray());

	public static IntegerMatrix CreateIntegerMatrix(this REngine engine, int[,] matrix) => new(matrix);

	public static NumericVector CreateNumeric(this REngine engine, double value) => new([value]);

	public static NumericVector CreateNumericVector(this REngine engine, IEnumerable<double> vector) => new(vector.ToArray());

	public static NumericMatrix CreateNumericMatrix(this REngine engine, double[,] matrix) => new(matrix);

	public static LogicalVector CreateLogical(this REngine engine, bool value) => new([value]);

	public static LogicalVector CreateLogicalVector(this REngine engine, IEnumerable<bool> vector) => new(vector.ToArray());

	public static LogicalMatrix CreateLogicalMatrix(this REngine engine, bool[,] matrix) => new(matrix);
}
