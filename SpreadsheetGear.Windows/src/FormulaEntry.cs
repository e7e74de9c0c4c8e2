/*
 * Holds a CellEditor reference together with per-entry state: a shared flag, an index and a flag
 * saying whether the index was assigned, a position, and two values of type 鄀. The entry's
 * category comes from the formula's own kind, so the formula must be set before that category is
 * asked for. CopyFrom copies base state first and then this class's fields, and CreateWithText
 * builds a fresh entry whose 㞧 data is derived from this one plus new text.
 */
using System.Runtime.CompilerServices;

internal partial class FormulaEntry : 딨
{
	private CellEditor formula;

	private bool isShared;

	private bool hasIndex;

	private 鄀 primaryKind;

	private int position;

	private int index;

	private 鄀 valueKind;

	[SpecialName]
	internal CellEditor GetFormula()
	{
		return formula;
	}

	[SpecialName]
	internal void SetFormula(CellEditor value)
	{
		formula = value;
	}

	[SpecialName]
	internal 䐞 FormulaKind()
	{
		return GetFormula().ヿ();
	}

	[SpecialName]
	internal bool IsShared()
	{
		return isShared;
	}

	[SpecialName]
	internal void SetShared(bool value)
	{
		isShared = value;
	}

	[SpecialName]
	internal bool HasIndex()
	{
		return hasIndex;
	}

	[SpecialName]
	internal void SetHasIndex(bool value)
	{
		hasIndex = value;
	}

	[SpecialName]
	internal 鄀 PrimaryKind()
	{
		return primaryKind;
	}

	[SpecialName]
	internal void SetPrimaryKind(鄀 value)
	{
		primaryKind = value;
	}

	[SpecialName]
	internal int Position()
	{
		return position;
	}

	[SpecialName]
	internal void SetPosition(int value)
	{
		position = value;
	}

	[SpecialName]
	internal int Index()
	{
		return index;
	}

	[SpecialName]
	internal void SetIndex(int value)
	{
		index = value;
	}

	[SpecialName]
	internal 鄀 ValueKind()
	{
		return valueKind;
	}

	[SpecialName]
	internal void SetValueKind(鄀 value)
	{
		valueKind = value;
	}

	[SpecialName]
	internal override 蚒 __n3acd49dc108b274cd968b1cf()
	{
		return 蚒.Formula;
	}

	[SpecialName]
	internal override 蚒 㣾()
	{
		// A Reference formula maps to FormulaReference and an Area formula to FormulaArea; every
		// other kind falls back to FormulaValue.
		return FormulaKind() switch
		{
			䐞.Reference => 蚒.FormulaReference, 
			䐞.Area => 蚒.FormulaArea, 
			_ => 蚒.FormulaValue, 
		};
	}

	internal virtual void ClearFormula()
	{
		SetFormula((CellEditor)null);
	}

	internal void CopyFrom(FormulaEntry other)
	{
		// Base state is copied before the local fields. The shared flag is read through the 鈋
		// member rather than IsShared(), and primaryKind is not among the copied fields.
		base.椅(other);
		SetValueKind(other.ValueKind());
		SetShared(((鈋)other).__n3dbd8a0ced0f8fcadc81d608());
		SetHasIndex(other.HasIndex());
		SetIndex(other.Index());
		SetPosition(other.Position());
		base.__nb1fc52e581a17bb45e0b942f(false);
	}

	internal void CopyCellFrom(FormulaEntry other)
	{
		base.㞧().__nd4fe012e34da90638e4e5613(other.㞧());
	}

	internal bool CellEquals(FormulaEntry other)
	{
		return base.㞧().__nd3d5aef8d9089b9a45e08a37(other.㞧());
	}

	internal FormulaEntry CreateWithText(string text, bool flag)
	{
		// The new entry is initialised with 萣 before its 㞧 data is touched; that data takes this
		// entry's values through __nbc987b8a2ef6c371173c3c4c, and only then is the given text
		// applied. The flag argument is not read.
		FormulaEntry obj = new FormulaEntry();
		obj.萣();
		褁.__nd3d5aef8d9089b9a45e08a37 obj2 = base.㞧();
		褁.__nd3d5aef8d9089b9a45e08a37 obj3 = obj.㞧();
		褁 obj4 = obj2.__nc7445d8d9791d5c6b618d16d();
		褁 obj5 = obj3.__nc7445d8d9791d5c6b618d16d();
		obj5.__nbc987b8a2ef6c371173c3c4c(obj4);
		obj5.__nd4fe012e34da90638e4e5613(text);
		return obj;
	}

	internal override void 楞()
	{
		base.楞();
		// The value kind is reset after the base reset.
		SetValueKind(鄀.__n3acd49dc108b274cd968b1cf);
	}

	internal void AssignIndex(int value)
	{
		// Both fields are set together, so HasIndex() turns true once any index is assigned,
		// including 0.
		SetIndex(value);
		SetHasIndex(true);
	}
}
