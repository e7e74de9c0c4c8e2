/*
 * A mutable row and column pair locating one cell in a plane's current layout.
 */
namespace AlbeTix.APL64WpfSession;
public class VEditRowCol(int row, int col)
{
    public int Row = row;
    public int Col = col;
}
