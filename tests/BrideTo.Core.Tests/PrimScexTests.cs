/*
 * Tests primitive functions two ways: by calling Prim and IndexFns directly on hand-built Aval
 * arguments, and by running whole lines through ControlStructureTests.Run, which gives one display
 * string per line. Each direct test builds its own interpreter through NewApl, so no state passes
 * between tests. Expected values are 1-based indices, padded shapes and solved numbers, each
 * worked from the arguments given.
 */
using AlbeTix.Common;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>The primitives that rest on the added types.</summary>
public class PrimScexTests
{
    /// <summary>
    /// Each test gets its own interpreter with a null service locator.
    /// </summary>
    private static Apl NewApl() => new((IServiceLocator)null);

    /// <summary>
    /// Items go in row-major order, so Matrix(2, 3, 1, 2, 3, 4, 5, 6) holds the rows 1 2 3 and 4 5
    /// 6.
    /// </summary>
    private static Aval Matrix(int rows, int cols, params int[] values) => new(DT.Int, [rows, cols], values);

    [Theory]
    [InlineData('⍋', new[] { 4, 2, 1, 3 })]
    [InlineData('⍒', new[] { 1, 3, 2, 4 })]
    public void Grade_OrdersDoublesKeepingTiesInPlace(char op, int[] expected)
    {
        // Ascending: 0.5 is item 4, then 1.0 is item 2, then the two 2.5s as items 1 and 3 in
        // their original order. Descending gives 1 3 2 4, and the tie still keeps 1 before 3.
        Aval z = Prim.Grade(NewApl(), null, new Aval(new[] { 2.5, 1.0, 2.5, 0.5 }), op);
        Assert.Equal(expected, z.IntValues);
    }

    [Fact]
    public void Grade_OrdersMatrixRowsItemByItem()
    {
        // The rows are (2,1), (1,5) and (2,0). Compared item by item, row 2 comes first, then row
        // 3 because 0 < 1, then row 1.
        Aval z = Prim.Grade(NewApl(), null, Matrix(3, 2, 2, 1, 1, 5, 2, 0), '⍋');
        Assert.Equal([2, 3, 1], z.IntValues);
        Assert.Equal(["3 1 2"], ControlStructureTests.Run([], "⍋3 2⍴'αβαβαa'"));   // Unicode rows: equal rows keep their order
        // A one-item Unicode vector grades to a one-item result.
        Assert.Equal(["1"], ControlStructureTests.Run([], "⍴⍋,'α'"));
    }

    [Fact]
    public void Grade_ByACollationMatrix_TakesEachAxisMap()
    {
        // Only the ordering is asserted here: with the collation matrix abc/ABC, the row 'aA'
        // sorts before 'Aa'.
        Assert.Equal(["2 1"], ControlStructureTests.Run([], "(2 3⍴'abcABC')⍋2 2⍴'AaaA'"));
        Assert.Equal(["3 1 4 2"], ControlStructureTests.Run([], "(2 2 2⍴'abABxyXY')⍋'yYbB'"));
    }

    [Fact]
    public void Index_TakesFirstAxisFromTopOfStackAndNullAsWholeAxis()
    {
        var apl = NewApl();
        // The values pushed before the matrix are its indices, and the one nearest the top is the
        // first axis. Null means every row, so this selects m[;3 1], which gives 3 1 and 6 4.
        apl.Push(new Aval(new[] { 3, 1 }));
        apl.Push(null);
        apl.Push(Matrix(2, 3, 1, 2, 3, 4, 5, 6));
        new Code.XSUBT(2).Exec(apl);
        Aval z = apl.Peek();
        Assert.Equal([2, 2], z.Shape);
        Assert.Equal([3, 1, 6, 4], z.IntValues);
        // z is 2×2, so an index of 3 is out of range on either axis.
        Assert.Throws<IndexError>(() => IndexFns.Index(z, [new Aval(3), null], 1));
    }

    [Fact]
    public void Squad_OfAnEmptyLeftWithAxis_GivesTheRightAndPopsItsIndices()
    {
        // With an empty left and an empty axis, ⌷ returns the whole 2×3 right argument. Catenating
        // 7 then adds a fourth column.
        Assert.Equal(["1"], ControlStructureTests.Run([], "((⍬⌷[⍬]2 3⍴⍳6),7)≡2 4⍴1 2 3 7 4 5 6 7"));
    }

    [Fact]
    public void Dyadic_BindsTheNarrowestResultFirstAndWidensOnOverflow()
    {
        var apl = NewApl();
        Assert.Equal(3, Prim.Dyadic(apl, Prim.DSF.PLUS, new Aval(1), new Aval(2)).GetInt());
        // int.MaxValue + 1 does not fit in an int, so the result moves to double and keeps the
        // exact 2147483648.
        Aval wide = Prim.Dyadic(apl, Prim.DSF.PLUS, new Aval(int.MaxValue), new Aval(1));
        Assert.Equal(DT.Double, wide.Type);
        Assert.Equal(2147483648.0, wide.GetDouble());
    }

    [Fact]
    public void IndexOfAndMembership_GoThroughTheIntegerHashTable()
    {
        var apl = NewApl();
        // The values are 0 3 6 … 5997, 2000 items in all, so an item not found gets 2001 from ⍳.
        // For example, 15 is 3×5 and so is item 6.
        Aval multiples = new(Enumerable.Range(0, 2000).Select(i => 3 * i).ToArray());
        Aval probes = new(new[] { 0, 3, 5999, 7, 15, 6000, 6, 1, 5997 });
        Assert.Equal([1, 2, 2001, 2001, 6, 2001, 3, 2001, 2000], Prim.Epsiota(apl, probes, multiples, '⍳').IntValues);
        // For ∊ the probes are the second argument, and the result still has one bit per probe.
        // Items such as 5999 and 6000 are not multiples within 0..5997.
        Assert.Equal([true, true, false, false, true, false, true, false, true], Prim.Epsiota(apl, multiples, probes, '∊').BoolValues.Unpack());
    }

    [Fact]
    public void Transpose_MovesFlatItemsThroughTheOdometer()
    {
        Aval z = Prim.Transpose(NewApl(), null, Matrix(2, 3, 1, 2, 3, 4, 5, 6));
        Assert.Equal([3, 2], z.Shape);
        // Row-major items of the 3×2 transpose are read down the columns of the original matrix: 1
        // 4, 2 5, 3 6.
        Assert.Equal([1, 4, 2, 5, 3, 6], z.IntValues);
    }

    [Fact]
    public void Replicate_ExtendsAScalarAndTakesNearIntegersOnly()
    {
        var apl = NewApl();
        Aval right = new(new[] { 7, 8, 9 });
        // A scalar left count of 2 applies to every item.
        Assert.Equal([7, 7, 8, 8, 9, 9], Prim.ReplicateLastAxis(apl, new Aval(2), right).IntValues);
        Assert.Equal([7, 9, 9], Prim.ReplicateLastAxis(apl, new Aval(new[] { 1.0, 0.0, 2.0 }), right).IntValues);
        // Left values of 1.0, 0.0 and 2.0 count as whole numbers, but 1.5 is refused.
        Assert.Throws<DomainError>(() => Prim.ReplicateLastAxis(apl, new Aval(new[] { 1.5, 0.0, 2.0 }), right));
    }

    [Theory]
    [InlineData(null, false, new[] { 3, 2, 1, 6, 5, 4 })]
    [InlineData(null, true, new[] { 4, 5, 6, 1, 2, 3 })]
    [InlineData(1, false, new[] { 4, 5, 6, 1, 2, 3 })]
    public void Reverse_TakesTheAxisOrTheDefaultOne(int? axis, bool first, int[] expected)
    {
        var apl = NewApl();
        // With no axis, first picks the axis: false reverses within rows, true reverses the rows.
        // Axis 1 matches first=true.
        Aval z = Prim.Reverse(apl, Matrix(2, 3, 1, 2, 3, 4, 5, 6), axis is int k ? new Aval(k) : null, first);
        Assert.Equal(expected, z.IntValues);
        // Axis 3 does not exist on a rank-2 argument.
        Assert.Throws<AxisError>(() => Prim.Reverse(apl, Matrix(2, 3, 1, 2, 3, 4, 5, 6), new Aval(3), false));
    }

    [Fact]
    public void Disclose_PadsItemsToTheirCommonShape()
    {
        var apl = NewApl();
        Aval nested = new(new Aval(new[] { 1, 2 }), new Aval(new[] { 3, 4, 5 }));
        // Items of length 2 and 3 pad to a common length of 3 with 0, so 1 2 becomes 1 2 0.
        Aval z = Prim.DiscloseT(apl, nested);
        Assert.Equal([2, 3], z.Shape);
        Assert.Equal([1, 2, 0, 3, 4, 5], z.AsInt());
        Assert.Equal(2, Prim.Depth(apl, nested).GetInt());
        Assert.Equal(0, Prim.Depth(apl, new Aval(5)).GetInt());
        // Partitioning with all zeros leaves empty items, and the disclose still has one row of
        // length 0.
        Assert.Equal(["1 0"], ControlStructureTests.Run([], "⍴⊃1↑0 0 0⊂'abc'"));   // items present, all empty
        Assert.Equal(["1"], ControlStructureTests.Run([], "≡⊃0⍴⊂''"));               // an empty result takes its items' prototype
        // The scalar 5 becomes a length-1 row, and ⍬ pads to 0, giving the 2 1 matrix 5 0.
        Assert.Equal(["1"], ControlStructureTests.Run([], "(⊃5 ⍬)≡2 1⍴5 0"));     // a scalar item takes a row
    }

    [Fact]
    public void Domino_InvertsAndSolvesAndRefusesSingularMatrices()
    {
        var apl = NewApl();
        // The determinant is 4×6 − 7×2 = 10, so the inverse is (6 −7 −2 4) ÷ 10. Rounding to 12
        // digits removes floating-point noise.
        Aval inverse = Prim.MonDomino(apl, Matrix(2, 2, 4, 7, 2, 6));
        Assert.Equal([0.6, -0.7, -0.2, 0.4], inverse.DoubleValues.Select(d => Math.Round(d, 12)));
        // 3 1 ⌹ 2 2⍴1 1 1 ¯1: the right argument comes first
        Assert.Equal([2.0, 1.0], Prim.DyDomino(apl, Matrix(2, 2, 1, 1, 1, -1), new Aval(new[] { 3, 1 })).DoubleValues.Select(d => Math.Round(d, 12)));
        // This matrix has determinant 1×4 − 2×2 = 0.
        Assert.Throws<DomainError>(() => Prim.MonDomino(apl, Matrix(2, 2, 1, 2, 2, 4)));
    }

    [Fact]
    public void Deal_DrawsDistinctItemsOfTheRange()
    {
        var apl = NewApl();
        // Dealing 6 from 6 must give each of 1..6 exactly once. Asking for 7 from 6 cannot give
        // distinct items.
        Assert.Equal(Enumerable.Range(1, 6), Prim.Deal(apl, new Aval(6), new Aval(6)).IntValues.Order());
        Assert.Throws<DomainError>(() => Prim.Deal(apl, new Aval(7), new Aval(6)));
        // this ranlux24 seed's first draw is 0, which is the lowest item, not one below it
        Assert.Equal(["1", "1 2 3 4 5 6"], ControlStructureTests.Run([], "⎕RL←¯2 16647152 ⋄ ?6", "⎕RL←¯2 16647152 ⋄ X←6?6 ⋄ X[⍋X]"));
        // A roll must always be below its argument, even for an argument this large.
        Assert.Equal(["1"], ControlStructureTests.Run([], "(?1E300)<1E300"));   // the draw times 1E300 overflowed to infinity
    }

    [Theory]
    [InlineData("!5", "120")]
    [InlineData("2!5", "10")]
    [InlineData("!2.5", "3.32335097")]
    [InlineData("⍴600!1200", "LIMIT ERROR\r      ⍴600!1200\r          ∧")]   // whole-number binomial past the double range
    [InlineData("⍟10", "2.302585093")]
    [InlineData("¯5 ¯7○1E¯15", "1E¯15 1E¯15")]   // arcsinh and arctanh of a small argument keep its digits
    [InlineData("~1 0", "0 1")]
    [InlineData("((⌊1+2*52)-2*52),(⌈¯1+2*53)-2*53", "1 ¯1")]   // a whole double past 2*52 is its own floor and ceiling
    public void ShriekLogAndNot_RunOverWholeArrays(string line, string result)
    {
        // Each line's single display string is compared as it is printed. Negatives use ¯, and
        // errors appear as message, line and caret separated by \r.
        Assert.Equal([result], ControlStructureTests.Run([], line));
    }

    [Theory]
    [InlineData("2.5⍟6.25", "2")]
    [InlineData("((2 4)(16)⍟16)≡(4 2)(1)", "1")]
    public void Log_TakesAFloatOrNestedLeft(string line, string result)
    {
        // 2.5×2.5 = 6.25. In the nested case the left items pair with the scalar 16: 2⍟16 is 4,
        // 4⍟16 is 2, and 16⍟16 is 1.
        Assert.Equal([result], ControlStructureTests.Run([], line));
    }

    [Fact]
    public void Residue_OfAQuotientWithinToleranceOfAWholeNumber_IsZero()
    {
        // 0.3÷0.1 and 33÷1.1 are 3 and 30 in exact arithmetic, and 8.999999999999998 is within
        // tolerance of 9, so each residue is 0.
        Assert.Equal(["0 0 0"], ControlStructureTests.Run([], "(0.1|0.3),(1.1|33),3|8.999999999999998"));
    }

    [Fact]
    public void Encode_ByAMatrixOfRadixColumns_GivesAColumnForEach()
    {
        // Each radix column 10 10 encodes each number: 15 gives digits 1 5 and 27 gives 2 7. The
        // result shape is digit × radix column × number.
        Assert.Equal(["1"], ControlStructureTests.Run([], "((2 2⍴10)⊤15 27)≡2 2 2⍴1 2 1 2 5 7 5 7"));
    }

    [Theory]
    [InlineData("(⊂[⍬]1 (2 3))≡⊂¨1 (2 3)")]           // no axis: each item enclosed
    [InlineData("(⊂[2]2 2⍴1 'a' 4 5)≡(1 'a')(4 5)")]  // a row of a mixed matrix that is all numbers
    [InlineData("(↑⊂[2]0 3⍴⊂1 2)≡3⍴⊂0 0")]           // no rows: the prototype row holds the items' prototypes
    public void EncloseWithAxis_GivesTheSubarraysAsItems(string line)
    {
        Assert.Equal(["1"], ControlStructureTests.Run([], line));
    }

    [Fact]
    public void Partition_OfUnicodeTextIntoNothing_IsEmpty()
    {
        // The code point 128512 lies above 65535, so the text cannot be held in two bytes.
        // All-zero partitions still give an empty result.
        Assert.Equal(["0"], ControlStructureTests.Run([], "⍴0 0 0⊂⎕UCS 128512 65 66"));
    }

    [Theory]
    [InlineData(Prim.DSF.GTHAN, true, false)]
    [InlineData(Prim.DSF.GEQ, true, false)]
    [InlineData(Prim.DSF.LEQ, false, true)]
    public void Compare_OfStrings_GoesByTheirOrder(Prim.DSF fn, bool first, bool second)
    {
        Aval z = Prim.Dyadic(NewApl(), fn, new Aval(new[] { "b", "a" }), new Aval(new[] { "a", "b" }));
        // Strings compare by order: "b" against "a" is greater and "a" against "b" is not, so >
        // and ≥ give 1 0, and ≤ gives 0 1.
        Assert.Equal([first, second], [z.PickBool(0), z.PickBool(1)]);
    }

    [Fact]
    public void LogicalAnd_IsTheCaretAlone()
    {
        var apl = NewApl();
        // Only ^ is accepted as logical and; ∧ does not parse.
        Assert.Throws<SyntaxError>(() => apl.AplParser.ParseAndEmit(new Chars("1∧1")));
        Assert.Equal(["1"], ControlStructureTests.Run([], "1^1"));
    }
}
