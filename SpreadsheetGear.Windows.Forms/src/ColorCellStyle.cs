/// <summary>
/// Cell style with a fixed default height of 9.0 that is never hidden. It yields a 闑 only when last
/// is false, and ꚁ always releases its borrowed PathShape through ᶇ in a finally block.
/// </summary>
internal class ColorCellStyle : CellStyleBase
{
	internal ColorCellStyle(廣 owner)
		: base(owner)
	{
	}

	internal override double DefaultHeight()
	{
		return 9.0;
	}

	internal override bool IsHidden()
	{
		return false;
	}

	internal override 攥 CreateNextCell(bool last)
	{
		if (!last)
		{
			return new 闑(base.Ⱞ());
		}
		return null;
	}

	internal override bool ꚁ(㗪.__nd3d5aef8d9089b9a45e08a37 job, 詥 layout, int x, int y)
	{
		PathShape hitTester = layout.麏();
		try
		{
			hitTester.ᨍ(job.__n21c46a61a5a1bff62d72788a());
			return hitTester.ḹ(x, y);
		}
		finally
		{
			hitTester.ᶇ();
		}
	}
}
