// Stand-in for the R.NET library (not served): written from its callers, BrideTo.Core's ⎕RNET and AlbeTix.RNet.
namespace RDotNet.Internals;

/// <summary>The kind of an R value; the numbers are R's own type codes.</summary>
public enum SymbolicExpressionType
{
	LogicalVector = 10,
	IntegerVector = 13,
	NumericVector = 14,
	CharacterVector = 16,
	List = 19,
	RawVector = 24,
}
