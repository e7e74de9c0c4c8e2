// Stand-in for the R.NET library (not served): written from its callers, BrideTo.Core's ⎕RNET and AlbeTix.RNet.
// An R value held in .NET: its kind, its elements and its attributes (dim, names, class, row.names). The typed
// classes are views that share the elements and attributes of the value they are made from, as R's matrices and
// data frames are vectors and lists with attributes.
using System.Collections;
using RDotNet.Internals;

namespace RDotNet;

public class SymbolicExpression
{
	/// <summary>The elements (bool, int, double, string, byte or SymbolicExpression) in R's order: a matrix by column.</summary>
	internal readonly Array values;

	internal readonly Dictionary<string, SymbolicExpression> attributes;

	internal SymbolicExpression(SymbolicExpressionType type, Array values, Dictionary<string, SymbolicExpression> attributes)
	{
		Type = type;
		this.values = values;
		this.attributes = attributes;
	}

	public SymbolicExpressionType Type { get; }

	public bool IsVector() => values != null;

	public bool IsList() => Type == SymbolicExpressionType.List;

	public bool IsMatrix() => Attribute<int>("dim")?.Length == 2;

	public bool IsDataFrame() => Attribute<string>("class")?.Contains("data.frame") == true;

	// A view of another kind than the value's fails at once (R would coerce; no caller asks for it).
	public LogicalVector AsLogical() => new(this);

	public IntegerVector AsInteger() => new(this);

	public NumericVector AsNumeric() => new(this);

	public CharacterVector AsCharacter() => new(this);

	public RawVector AsRaw() => new(this);

	public GenericVector AsList() => new(this);

	public DataFrame AsDataFrame() => new(this);

	public LogicalMatrix AsLogicalMatrix() => new(this);

	public IntegerMatrix AsIntegerMatrix() => new(this);

	public NumericMatrix AsNumericMatrix() => new(this);

	public CharacterMatrix AsCharacterMatrix() => new(this);

	internal T[] Attribute<T>(string name) => attributes.TryGetValue(name, out var attribute) ? (T[])attribute.values : null;
}

public abstract class Vector<T> : SymbolicExpression, IEnumerable<T>
{
	private readonly T[] items;

	internal Vector(SymbolicExpressionType type, T[] items) : base(type, items, []) => this.items = items;

	internal Vector(SymbolicExpression sexp) : base(sexp.Type, sexp.values, sexp.attributes) => items = (T[])sexp.values;

	public int Length => items.Length;

	public T this[int index]
	{
		get => items[index];
		set => items[index] = value;
	}

	public T[] ToArray() => (T[])items.Clone();

	public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public class LogicalVector : Vector<bool>
{
	internal LogicalVector(bool[] items) : base(SymbolicExpressionType.LogicalVector, items) { }

	internal LogicalVector(SymbolicExpression sexp) : base(sexp) { }
}

public class IntegerVector : Vector<int>
{
	internal IntegerVector(int[] items) : base(SymbolicExpressionType.IntegerVector, items) { }

	internal IntegerVector(SymbolicExpression sexp) : base(sexp) { }
}

public class NumericVector : Vector<double>
{
	internal NumericVector(double[] items) : base(SymbolicExpressionType.NumericVector, items) { }

	internal NumericVector(SymbolicExpression sexp) : base(sexp) { }
}

public class CharacterVector : Vector<string>
{
	internal CharacterVector(string[] items) : base(SymbolicExpressionType.CharacterVector, items) { }

	internal CharacterVector(SymbolicExpression sexp) : base(sexp) { }
}

public class RawVector : Vector<byte>
{
	internal RawVector(SymbolicExpression sexp) : base(sexp) { }
}

/// <summary>An R list: its items are values of any kind.</summary>
public class GenericVector : Vector<SymbolicExpression>
{
	/// <summary>A list of the given length, its items still to be set; the engine takes it on SetSymbol.</summary>
	public GenericVector(REngine engine, int length) : base(SymbolicExpressionType.List, new SymbolicExpression[length]) { }

	internal GenericVector(SymbolicExpression sexp) : base(sexp) { }
}

/// <summary>An R data frame: a list of equally long columns with names, row names and the class data.frame.</summary>
public class DataFrame : Vector<SymbolicExpression>
{
	internal DataFrame(SymbolicExpression sexp) : base(sexp) { }

	public int ColumnCount => Length;

	public int RowCount => RowNames.Length;

	public string[] ColumnNames => Attribute<string>("names");

	/// <summary>Text row names as they are; whole-number ones as text, R's short form (NA, ±n) as 1 to n.</summary>
	public string[] RowNames => attributes["row.names"].values switch
	{
		string[] names => names,
		int[] and [int.MinValue, var n] => Enumerable.Range(1, Math.Abs(n)).Select(i => i.ToString()).ToArray(),
		var numbers => Array.ConvertAll((int[])numbers, i => i.ToString())
	};
}

/// <summary>An R matrix: a vector with the attribute dim (rows, columns), its elements column by column.</summary>
public abstract class Matrix<T> : SymbolicExpression
{
	private readonly T[] items;

	internal Matrix(SymbolicExpressionType type, T[,] matrix)
		: base(type, ByColumn(matrix), new() { ["dim"] = new IntegerVector([matrix.GetLength(0), matrix.GetLength(1)]) })
		=> items = (T[])values;

	internal Matrix(SymbolicExpression sexp) : base(sexp.Type, sexp.values, sexp.attributes) => items = (T[])sexp.values;

	public int RowCount => Attribute<int>("dim")[0];

	public int ColumnCount => Attribute<int>("dim")[1];

	public T this[int row, int column] => items[row + column * RowCount];

	/// <summary>Copies rowCount × columnCount elements from the source row and column on to the destination's.</summary>
	public void CopyTo(T[,] destination, int rowCount, int columnCount, int sourceRowIndex, int sourceColumnIndex,
		int destinationRowIndex, int destinationColumnIndex)
	{
		for (int c = 0; c < columnCount; c++)
			for (int r = 0; r < rowCount; r++)
				destination[destinationRowIndex + r, destinationColumnIndex + c] = this[sourceRowIndex + r, sourceColumnIndex + c];
	}

	private static T[] ByColumn(T[,] matrix)
	{
		int rows = matrix.GetLength(0);
		var items = new T[matrix.Length];
		for (int c = 0; c < matrix.GetLength(1); c++)
			for (int r = 0; r < rows; r++)
				items[r + c * rows] = matrix[r, c];
		return items;
	}
}

public class LogicalMatrix : Matrix<bool>
{
	internal LogicalMatrix(bool[,] matrix) : base(SymbolicExpressionType.LogicalVector, matrix) { }

	internal LogicalMatrix(SymbolicExpression sexp) : base(sexp) { }
}

public class IntegerMatrix : Matrix<int>
{
	internal IntegerMatrix(int[,] matrix) : base(SymbolicExpressionType.IntegerVector, matrix) { }

	internal IntegerMatrix(SymbolicExpression sexp) : base(sexp) { }
}

public class NumericMatrix : Matrix<double>
{
	internal NumericMatrix(double[,] matrix) : base(SymbolicExpressionType.NumericVector, matrix) { }

	internal NumericMatrix(SymbolicExpression sexp) : base(sexp) { }
}

public class CharacterMatrix : Matrix<string>
{
	internal CharacterMatrix(string[,] matrix) : base(SymbolicExpressionType.CharacterVector, matrix) { }

	internal CharacterMatrix(SymbolicExpression sexp) : base(sexp) { }
}
