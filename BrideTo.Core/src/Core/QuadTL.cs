namespace BrideTo.Core
{
    using System.Diagnostics;

    using BrideTo.Data;

    internal partial class Quad
    {
        /// <summary>
        /// Returns ⎕TL as an n-by-2 integer matrix, or a 0-by-2 matrix when it is unset. A copy is
        /// returned so callers cannot alter the stored settings.
        /// </summary>
        internal static Aval TL(Apl apl)
        {
            if (apl.QuadTl == null || apl.QuadTl.Length == 0)
            {
                return new Aval(DT.Int, [0, 2]);
            }
            else
            {
                int nRows = apl.QuadTl.Length / 2;
                Debug.Assert(nRows * 2 == apl.QuadTl.Length);
                return new Aval(DT.Int, [nRows, 2], apl.QuadTl.Clone());
            }
        }

        [DevStatus(Q.TL, "CodeBy: Chris",
                         "Done",
                         "Experimental feature",
                         "Need to do documentation")]
        internal static void TL(Apl apl, Aval av)
        {
            // ISO: The declared type of the operand shall be either (1 by 2) or 2varying.
            if (av.Rank > 2)
            {
                throw new RankError();
            }

            if (av.Rank == 2)
            {
                if (av.Shape[1] != 2)
                {
                    throw new LengthError();
                }
            }

            int[] va = av.AsInt();

            bool isClear = ((va.Length == 0) || ((va.Length == 1) && (va[0] == 0)));

            if (isClear)
            {
                apl.QuadTl = null;
                return;
            }

            // ISO: The operand shall have an even number of elements.
            if (va.Length % 2 != 0)
            {
                throw new LengthError();
            }

            // ISO: Each element of ⎕tl shall be greater than or equal to zero.
            // ISO: The even-numbered elements of ⎕tl shall be monotonically increasing. 
            // ISO: The odd-numbered elements of ⎕tl shall be monotonically increasing. 
            int nPrev = 0;
            // Starting mPrev at 1 means the first second-column value must exceed 1, while the
            // first first-column value only has to exceed 0. Both columns must strictly increase
            // down the rows.
            int mPrev = 1;
            for (int i = 0; i < va.Length; i += 2)
            {
                // A value that is not larger than the previous one fails. A negative value raises
                // a plain domain error instead of the "progressive" message.
                if (va[i] <= nPrev)
                {
                    if (va[i] < 0)
                    {
                        throw new DomainError();
                    }
                    throw new DomainError("⎕TL sizes must be progressive");
                }

                nPrev = va[i];

                if (va[i + 1] <= mPrev)
                {
                    if (va[i + 1] < 0)
                    {
                        throw new DomainError();
                    }
                    throw new DomainError("⎕TL sizes must be progressive");
                }

                mPrev = va[i + 1];
            }

            // A copy is stored, so later changes to the argument's array cannot alter the setting.
            apl.QuadTl = (int[])va.Clone();
        }
    }
}
