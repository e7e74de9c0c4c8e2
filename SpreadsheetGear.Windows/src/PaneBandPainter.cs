internal partial class PaneBandPainter : 阷.__nd3d5aef8d9089b9a45e08a37
{
	[System.Runtime.CompilerServices.SpecialName]
	internal bool cny()
	{
		return !cnw.__nd3d5aef8d9089b9a45e08a37() && !cnx.__nd3d5aef8d9089b9a45e08a37();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal bool cnz()
	{
		return !cnv.__nd3d5aef8d9089b9a45e08a37();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal bool coa()
	{
		return !cnu.__nd3d5aef8d9089b9a45e08a37();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int cob()
	{
		return cnv.__nc2d5df78c1455fd4954029ed();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal int coc()
	{
		return cnu.__na51d692a2a39900fb89d01f7();
	}

	/// <summary>
	/// The constructor keeps the owning pane in cnr, which later code casts to PaneViewBase. It
	/// also creates the two element lists cns and cnt; these are reset and refilled on every paint
	/// pass.
	/// </summary>
	internal PaneBandPainter(牛 A_0)
	{
		cnr = A_0;
		cns = new 鈋.__nd3d5aef8d9089b9a45e08a37();
		cnt = new 趆.__nd3d5aef8d9089b9a45e08a37();
	}

	/// <summary>
	/// Both arguments are first given A_2 and A_3 through dynamic dispatch whenever either one
	/// reports true from __nd3d5aef8d9089b9a45e08a37. The method returns true only when a new pair
	/// was stored.
	/// </summary>
	internal bool coc(辜 A_0, 辜 A_1, int A_2, int A_3)
	{
		if (A_0.__nd3d5aef8d9089b9a45e08a37() || A_1.__nd3d5aef8d9089b9a45e08a37())
		{
			((dynamic)A_0).__nd3d5aef8d9089b9a45e08a37(A_2, A_3);
			((dynamic)A_1).__nd3d5aef8d9089b9a45e08a37(A_2, A_3);
		}
		// Both fields are replaced together even if only one of them differs, so cnw and cnx
		// always come from the same call.
		if (辜.__nd3d5aef8d9089b9a45e08a37(cnw, A_0) || 辜.__nd3d5aef8d9089b9a45e08a37(cnx, A_1))
		{
			cnw = A_0;
			cnx = A_1;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A_4 goes to different setters on the two fields: __n21c46a61a5a1bff62d72788a on cnv, but
	/// __nbc987b8a2ef6c371173c3c4c on cnu.
	/// </summary>
	internal void coc(bool A_0, bool A_1, int A_2, int A_3, int A_4)
	{
		if (A_0)
		{
			cnv.__na51d692a2a39900fb89d01f7(A_2);
			cnv.__n3acd49dc108b274cd968b1cf(((PaneViewBase)cnr).ㄌ());
			cnv.__n21c46a61a5a1bff62d72788a(A_4);
			cnv.__nbc987b8a2ef6c371173c3c4c(((PaneViewBase)cnr).ず());
		}
		else
		{
			// When A_0 is false, cnv takes the shared static 鄀.__n3acd49dc108b274cd968b1cf value
			// instead of being filled. The same happens to cnu below when A_1 is false.
			cnv = 鄀.__n3acd49dc108b274cd968b1cf;
		}
		if (A_1)
		{
			cnu.__na51d692a2a39900fb89d01f7(((PaneViewBase)cnr).ㅥ());
			cnu.__n3acd49dc108b274cd968b1cf(A_3);
			cnu.__n21c46a61a5a1bff62d72788a(((PaneViewBase)cnr).コ());
			cnu.__nbc987b8a2ef6c371173c3c4c(A_4);
		}
		else
		{
			cnu = 鄀.__n3acd49dc108b274cd968b1cf;
		}
	}

	internal void coc(歧 A_0)
	{
		// The method draws only when exm() equals 5; any other value leaves the surface untouched.
		if (A_0.exm() == (䬒)5)
		{
			議 surface = A_0.exl();
			((dynamic)this).__nd3d5aef8d9089b9a45e08a37(surface, true);
			// Resetting both lists to zero before drawing means each stroke and fill call below
			// starts again from the front of its list.
			茘();
			bool singleLine = cnr.㤋();
			if (coa())
			{
				int num = cnu.__nc7445d8d9791d5c6b618d16d();
				int num2 = cnu.__nb1fc52e581a17bb45e0b942f();
				// In single-line mode one stroke of kind 10 is drawn. Otherwise two strokes of
				// kind 1 are drawn, at num2 and num5, and each keeps its second and fourth
				// coordinates equal.
				if (singleLine)
				{
					int num3 = cnr.ㄌ().ezb();
					Stroke a = surface.__nc9f6b6a204f9322f702088b6((蔮)10);
					cnt.__nd3d5aef8d9089b9a45e08a37(surface, a, num, num2, num3, num2);
				}
				else
				{
					int num4 = cnu.__n21c46a61a5a1bff62d72788a();
					int num5 = cnu.__nd4fe012e34da90638e4e5613();
					Stroke a2 = surface.__nc9f6b6a204f9322f702088b6((蔮)1);
					cnt.__nd3d5aef8d9089b9a45e08a37(surface, a2, num, num2, num4, num2);
					cnt.__nd3d5aef8d9089b9a45e08a37(surface, a2, num, num5, num4, num5);
				}
			}
			if (cnz())
			{
				int num6 = cnv.__nc7445d8d9791d5c6b618d16d();
				int num7 = cnv.__nb1fc52e581a17bb45e0b942f();
				// This mirrors the cnu branch, except that here the first and third coordinates
				// stay equal. In single-line mode the stroke ends at the pane's ezc() value.
				if (singleLine)
				{
					int num8 = cnr.ㄌ().ezc();
					Stroke a3 = surface.__nc9f6b6a204f9322f702088b6((蔮)10);
					cnt.__nd3d5aef8d9089b9a45e08a37(surface, a3, num6, num7, num6, num8);
				}
				else
				{
					int num9 = cnv.__n21c46a61a5a1bff62d72788a();
					int num10 = cnv.__nd4fe012e34da90638e4e5613();
					Stroke a4 = surface.__nc9f6b6a204f9322f702088b6((蔮)1);
					cnt.__nd3d5aef8d9089b9a45e08a37(surface, a4, num6, num7, num6, num10);
					cnt.__nd3d5aef8d9089b9a45e08a37(surface, a4, num9, num7, num9, num10);
				}
			}
			// Fills are drawn only when not in single-line mode. They are inset by one: the second
			// argument gets +1 and the fourth gets -1. The cnv fill below applies the same inset
			// to its first and third arguments.
			if (coa() && !singleLine)
			{
				翷 a5 = surface.ῶ((薇)6);
				cns.__nd3d5aef8d9089b9a45e08a37(surface, a5, cnu.__nc7445d8d9791d5c6b618d16d(), cnu.__nb1fc52e581a17bb45e0b942f() + 1, cnu.__nc2d5df78c1455fd4954029ed(), cnu.__na51d692a2a39900fb89d01f7() - 1);
			}
			if (cnz() && !singleLine)
			{
				翷 a6 = surface.ῶ((薇)6);
				cns.__nd3d5aef8d9089b9a45e08a37(surface, a6, cnv.__nc7445d8d9791d5c6b618d16d() + 1, cnv.__nb1fc52e581a17bb45e0b942f(), cnv.__nc2d5df78c1455fd4954029ed() - 1, cnv.__na51d692a2a39900fb89d01f7());
			}
			// The cnw/cnx stroke of kind 6 is issued last, after all band lines and fills.
			if (cny())
			{
				Stroke a7 = surface.__nc9f6b6a204f9322f702088b6((蔮)6);
				cnt.__nd3d5aef8d9089b9a45e08a37(surface, a7, cnw, cnx);
			}
			// The A_1 argument passed here has no effect, because 渼 always hands (蘹)1 to both
			// lists.
			渼(surface, (蘹)1);
			base.__nd4fe012e34da90638e4e5613(surface, true);
		}
	}

	internal override void 茘()
	{
		((阷.UIList<鈋>)cns).Reset(0);
		((阷.UIList<趆>)cnt).Reset(0);
	}

	/// <summary>
	/// A_1 is ignored; both lists always receive (蘹)1.
	/// </summary>
	internal override void 渼(議 A_0, 蘹 A_1)
	{
		((阷.UIList<鈋>)cns).RemoveUIElements(A_0, (蘹)1);
		((阷.UIList<趆>)cnt).RemoveUIElements(A_0, (蘹)1);
	}
}
