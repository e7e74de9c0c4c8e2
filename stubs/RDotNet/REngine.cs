// Stand-in for the R.NET library (not served): written from its callers, 055 BrideTo.Core's ⎕RNET and 019 AlbeTix.RNet.
// The embedded R engine and the values made for it. What needs R itself (starting it, evaluating, reading and setting
// its symbols, R's data.frame) throws NotImplementedException until the ⎕RNET work joins R.
using System.Collections;

namespace RDotNet;

public class REngine
{
	private static REngine instance;

	private REngine()
	{
	}

	/// <summary>Names the R installation folder (R's home) for Initialize, as R_HOME in the process's variables.</summary>
	public static void SetEnvironmentVariables(string rHome) => Environment.SetEnvironmentVariable("R_HOME", rHome);

	/// <summary>The engine of the process: R can be embedded once only.</summary>
	public static REngine GetInstance() => instance ??= new REngine();

	public void Initialize() => throw NoR();

	/// <summary>Evaluates one R statement in R's global environment; its value, copied out of R.</summary>
	public SymbolicExpression Evaluate(string statement) => throw NoR();

	/// <summary>The value of an R variable, copied out of R.</summary>
	public SymbolicExpression GetSymbol(string name) => throw NoR();

	/// <summary>Assigns a value, with its attributes, to an R variable in R's global environment.</summary>
	public void SetSymbol(string name, SymbolicExpression expression) => throw NoR();

	internal static NotImplementedException NoR() => new("R is not reached yet: this R.NET stand-in starts no R engine.");
}

/// <summary>The values made for the engine: held here until SetSymbol hands them to R.</summary>
public static class REngineExtension
{
	/// <summary>A data frame made by R's data.frame from the columns (arrays), with the names and its options.</summary>
	public static DataFrame CreateDataFrame(this REngine engine, IEnumerable[] columns, string[] columnNames, string[] rowNames,
		bool checkRows, bool checkNames, bool stringsAsFactors) => throw REngine.NoR();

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
