using System.Collections.Generic;
using AlbeTix.CodeCompareUtils;
using ICSharpCode.AvalonEdit;
using static ICSharpCode.AvalonEdit.AplCodeCompare;

namespace AlbeTix.CodeCompareUtils.Tests;

public class CodeCompareTests
{
    private static AplCodeCompare Row(int original, int modified, AplAEDocLineChangeType change)
        => new AplCodeCompare { OriginalLineNumber = original, ModifiedLineNumber = modified, AplAEDocLineChange = change, OriginalLineTextLength = 3, EditedLineTextLength = 3 };

    [Fact]
    public void PlaceholderRowsAlignAnInsertedAndADeletedLine()
    {
        // Original "a b c" against edited "a x b": x is inserted after a, c is deleted.
        List<AplCodeCompare> rows = new()
        {
            Row(0, 0, AplAEDocLineChangeType.None),
            Row(-1, 1, AplAEDocLineChangeType.Inserted),
            Row(1, 2, AplAEDocLineChangeType.None),
            Row(2, -1, AplAEDocLineChangeType.Deleted),
        };
        Assert.Equal(1, CodeCompare.GetNumImaginaryLines(rows, true, 1).After);
        Assert.Equal(0, CodeCompare.GetNumImaginaryLines(rows, true, 2).After);
        Assert.Equal(1, CodeCompare.GetNumImaginaryLines(rows, false, 3).After);
        Assert.Equal(0, CodeCompare.GetNumImaginaryLines(rows, false, 1).After);
    }

    [Fact]
    public void RowsDeletedAboveTheFirstLineAreCountedBeforeIt()
    {
        // Original "a b" against edited "b": a is deleted, so the edited view needs one row above its line 1.
        List<AplCodeCompare> rows = new()
        {
            Row(0, -1, AplAEDocLineChangeType.Deleted),
            Row(1, 0, AplAEDocLineChangeType.None),
        };
        Assert.Equal(1, CodeCompare.GetNumImaginaryLines(rows, false, 1).Prior);
        Assert.Equal(0, CodeCompare.GetNumImaginaryLines(rows, true, 1).Prior);
    }
}
