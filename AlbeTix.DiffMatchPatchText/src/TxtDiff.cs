/*
 * Records one diff operation's kind with a start position and length.
 */
namespace AlbeTix.DiffMatchPatchText
{
  public class TxtDiff
  {
    public DiffMatchPatch.Operation operation;
    public int opstartpos;
    public int oplength;
    /// <summary>
    /// Defaults to an empty EQUAL span at position zero.
    /// </summary>
    public TxtDiff() {
      this.operation=DiffMatchPatch.Operation.EQUAL;
      this.opstartpos=0;
      this.oplength=0;
    }
  }
}
