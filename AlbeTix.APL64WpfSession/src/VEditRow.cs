/*
 * A fixed row of a plane, used as a data grid row item. Every member forwards to the plane with
 * this row number and stores no cell data, so values follow the plane's current layout.
 */
using System;
using BrideTo.Data;

namespace AlbeTix.APL64WpfSession;

public class VEditRow(VEditPlane plane, int rowIndex)
{
    public VEditPlane Plane { get; } = plane;

    public int RowIndex { get; } = rowIndex;

    /// <summary>
    /// Each access builds a new cell view for this row and column.
    /// </summary>
    public VEditCell this[int col] => new(this, col);

    public override string ToString() => $"VEditRow[{RowIndex}]";

    public string GetDisplayValue(int colIndex)
    {
        return Plane.GetDisplayValue(RowIndex, colIndex);
    }

    /// <summary>
    /// Has effect only while the plane has a cell editor.
    /// </summary>
    public void SetDisplayValue(int colIndex, string value)
    {
        Plane.SetDisplayValue(RowIndex, colIndex, value);
    }

    public VEditTypes Type(int col) => Plane.Type(RowIndex, col);

    public bool IsEnclosed(int col) => Plane.IsEnclosed(RowIndex, col);

    public bool IsSimple(int col) => Plane.IsSimple(RowIndex, col);

    public int IntValue(int col) => Plane.IntValue(RowIndex, col);

    public double DoubleValue(int col) => Plane.DoubleValue(RowIndex, col);

    public string? StringValue(int col) => Plane.StringValue(RowIndex, col);

    public Aval AvalValue(int col) => Plane.AvalValue(RowIndex, col);

    public VEditPlane Disclose(int col) => Plane.Disclose(RowIndex, col);
}
