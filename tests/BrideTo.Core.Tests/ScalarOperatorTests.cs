/*
 * Runs single lines that use reduce, scan, outer and inner product, along with replicate and
 * expand with an axis. Run compiles a line and executes its codes up to the end-of-statement code,
 * then formats the top value as "shape: items". Error cases rely on the exception escaping Run.
 * Multi-line cases and defined functions go through ControlStructureTests.Run, which gives one
 * display string per line.
 */
using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>Reduce, scan, outer and inner product (of the scalar primitives: Scex over Prim.Dyadic).</summary>
public class ScalarOperatorTests
{
    /// <summary>Compiles a line and runs its codes up to the end of the statement; gives the shape and items then on top.</summary>
    private static string Run(string line)
    {
        var apl = new Apl((IServiceLocator)null);
        Code code = apl.AplParser.ParseAndEmit(new Chars(line));
        for (; code is not (Code.XEOSD or Code.XEOSN); code = code.NextCode)
            code.Exec(apl);
        Aval z = apl.Peek();
        // A scalar has an empty shape, so its text begins ": ", as in ": -2".
        return $"{string.Join(" ", z.Shape)}: {string.Join(" ", Enumerable.Range(0, z.Nelm).Select(z.PickInt))}";
    }

    /// <summary>
    /// ×/ on 2 3⍴⍳6 gives 1×2×3 = 6 and 4×5×6 = 120. The first-axis forms give 1×4, 2×5 and 3×6.
    /// </summary>
    [Theory]
    [InlineData("-/⍳4", ": -2")]                  // right to left: 1-(2-(3-4))
    [InlineData("×/2 3⍴⍳6", "2: 6 120")]          // last axis
    [InlineData("×⌿2 3⍴⍳6", "3: 4 10 18")]        // first axis
    [InlineData("×/[1]2 3⍴⍳6", "3: 4 10 18")]
    [InlineData("+/5", ": 5")]
    public void Reduce_CombinesAlongTheAxis(string line, string result)
    {
        Assert.Equal(result, Run(line));
    }

    /// <summary>
    /// The prefixes reduce to 1, 1−2 = −1, 1−(2−3) = 2 and 1−(2−(3−4)) = −2.
    /// </summary>
    [Theory]
    [InlineData("-\\⍳4", "4: 1 -1 2 -2")]         // each prefix reduced right to left
    [InlineData("+⍀2 2⍴⍳4", "2 2: 1 2 4 6")]
    public void Scan_ReducesEachPrefix(string line, string result)
    {
        Assert.Equal(result, Run(line));
    }

    /// <summary>
    /// (2 2⍴⍳4)+.×itself: 1×1+2×3 = 7, 1×2+2×4 = 10, 3×1+4×3 = 15, 3×2+4×4 = 22. For -.×, the
    /// products 4 10 18 reduce right to left.
    /// </summary>
    [Theory]
    [InlineData("1 2∘.-3 4 5", "2 3: -2 -3 -4 -1 -2 -3")]
    [InlineData("(2 2⍴⍳4)+.×2 2⍴⍳4", "2 2: 7 10 15 22")]
    [InlineData("1 2 3-.×4 5 6", ": 12")]          // 4-(10-18)
    [InlineData("2+.×1 2 3", ": 12")]              // a scalar extends
    public void OuterAndInnerProduct_KeepLeftAndRightApart(string line, string result)
    {
        Assert.Equal(result, Run(line));
    }

    /// <summary>
    /// The identity of + is 0 and the identity of × is 1. ×/ on 2 0⍴0 gives one 1 for each of the 2
    /// rows.
    /// </summary>
    [Theory]
    [InlineData("+/⍳0", ": 0")]
    [InlineData("×/2 0⍴0", "2: 1 1")]
    [InlineData("(⍳0)+⍳0", "0: ")]                 // an empty result of a scalar function
    [InlineData("+/0 3⍴0", "0: ")]
    public void Reduce_EmptyAxisGivesTheIdentity(string line, string result)
    {
        Assert.Equal(result, Run(line));
    }

    [Theory]
    [InlineData("○/⍳0", typeof(DomainError))]      // no identity
    [InlineData("+/'ab'", typeof(DomainError))]
    [InlineData("1 2+.×1 2 3", typeof(LengthError))]
    public void Operators_RejectWhatTheFunctionCannotTake(string line, Type error)
    {
        // Record.Exception catches what escapes Run, so the exact exception type is compared.
        Assert.IsType(error, Record.Exception(() => Run(line)));
    }

    [Fact]
    public void Comparison_AfterEarlierResultsAreFreed_GivesOnlyItsOwnBits()
    {
        Assert.Equal(["1", "0", "0"], ControlStructureTests.Run([], "3>2", "0>2", "0>1"));
    }

    [Fact]
    public void OuterProduct_OfANonScalarOrDefinedFunction_CallsItForEachPair()
    {
        // F adds its arguments, so the outer product 1 2∘.F 3 4 gives 1+3 1+4 / 2+3 2+4.
        Assert.Equal(["1", " 4 5\r 5 6"], ControlStructureTests.Run(["R←A F B\rR←A+B"],
            "(1 2∘.,3 4)≡2 2⍴(1 3)(1 4)(2 3)(2 4)", "1 2∘.F 3 4"));
    }

    [Fact]
    public void InnerProduct_OfANonScalarOrDefinedFunction_ReducesEachCell()
    {
        // F.× reduces the products 3 8 with F to give 11. +.F sums 1+3 and 2+4 to give 10.
        Assert.Equal(["1", "11", "10"], ControlStructureTests.Run(["R←A F B\rR←A+B"],
            "(1 2 3,.,4 5 6)≡⊂⊂1 2 3 4 5 6", "1 2 F.× 3 4", "1 2 +.F 3 4"));
    }

    /// <summary>
    /// On the rows 1 2 / 3 4 / 5 6, the mask keeps rows 1 and 3. The expand inserts a zero column.
    /// The ¯1 count adds one fill 0 after three copies of each row's item.
    /// </summary>
    [Theory]
    [InlineData("1 0 1/[1]3 2⍴⍳6", "2 2: 1 2 5 6")]
    [InlineData("1 0 1\\[2]2 2⍴⍳4", "2 3: 1 0 2 3 0 4")]
    [InlineData("2 1 ¯1/[2]3 1⍴1 2 3", "3 4: 1 1 1 0 2 2 2 0 3 3 3 0")]
    public void ReplicateAndExpand_TakeAnAxis(string line, string result)
    {
        Assert.Equal(result, Run(line));
    }

    /// <summary>
    /// Width 0 over 3 items gives 3−0+1 = 4 empty windows, each reducing to ×'s identity, 1.
    /// </summary>
    [Theory]
    [InlineData("0×/⍳3", "4: 1 1 1 1")]
    public void NwiseReduce_OfZeroWidth_GivesTheIdentities(string line, string result)
    {
        Assert.Equal(result, Run(line));
    }
}
