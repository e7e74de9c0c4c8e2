namespace BrideTo.Data
{
    public class DTX
    {
        /// <summary>
        /// Join result table, keyed by the DT bytes of the left and right types. It is lazily built
        /// and not locked, but every build gives the same table.
        /// </summary>
        private static DT[,] _joinTypes;

        /// <summary>
        /// Constructor composes a type category from a DT value and AvalFlags.  If the
        /// DT is for a simple type, then flags must be set to None (or 0).  Similarly,
        /// if the DT is Aval, then flags must indicate the actual Aval type.  For
        /// example, empty vectors are sometimes given as type Aval, no flags.
        /// </summary>
        public DTX(DT type, AvalFlags flags)
        {
            Type = type;
            Flags = flags;
        }

        /// <summary>
        /// The Type is one of the simple types (see the DT enum) or Aval if the actual
        /// Aval type is indicated by the Flags.
        /// </summary>
        public DT Type { get; }

        /// <summary>
        /// The Flags are purely as for the corresponding Aval flags when the Type is Aval.
        /// The Flags can also be a subset of the HasNested and HasSimple.  For example,
        /// empty vectors are sometimes type Aval with no flags.  The HasNested flag is used
        /// to describe a vector returned by a function, like parent.  In that case,
        /// while the vector itself is made up of Avals, its elements are either numbers
        /// or arrays, that is the vector has neither HasChars nor HasBools.
        /// </summary>
        public AvalFlags Flags { get; }

        internal static DTX JoinType(Aval left, Aval right)
        {
            DTX leftType = left.TypeCat;
            DTX rightType = right.TypeCat;
            // An empty side takes no part in the join, so the other side's type is kept unchanged.
            // For example, an empty Aval joined with an Int vector stays Int.
            if (left.Nelm == 0)
            {
                return rightType;
            }
            if (right.Nelm == 0)
            {
                return leftType;
            }
            var lDT = leftType.Type;
            var rDT = rightType.Type;
            return DTX.Merge(LeastCommonType(lDT, rDT), leftType, rightType);
        }

        /// <summary>
        /// This method returns the least common type so that
        /// Zz + Zc = Zc;
        /// Zc + Zc = Zc;
        /// Zu + Zc = Zu;
        /// Zc + Zu = Zu;
        /// Zz + Zu = Zu;
        /// Zu + Zu = Zu;
        /// Zs + Zz = Zs;
        /// anything else involving strings is undefined (Aval)
        /// Zz + Zd = Zd;
        /// Zd + Zd = Zd;
        /// Zd + Zi = Zd;
        /// Zi + Zi = Zi;
        /// Zb + Zb = Zb;
        /// Zb + Zi = Zi;
        /// Zb + Zd = Zd;
        /// Zz + Zz = Zb; (but returns Zz, so it's up to caller to adjust)
        /// anything else involving numbers is undefined (Aval)
        /// </summary>
        internal static DT LeastCommonType(DT leftType, DT rightType)
        {
            if (_joinTypes == null)
            {
                // Every cell starts as Aval. That way DT values with no row or column below,
                // meaning bytes 8 and 9, join to Aval.
                _joinTypes = new DT[(int)DT._count, (int)DT._count];
                for (int i = 0; i < (int)DT._count; ++i)
                {
                    for (int j = 0; j < (int)DT._count; ++j)
                    {
                        _joinTypes[i, j] = DT.Aval;
                    }
                }
                // Zc joined with Zc gives Char, not Zc, which differs from the summary above.
                // Numeric joins only widen, for example Bool with Int gives Int and Int with
                // Double gives Double.
                JoinDef(DT.Zc, DT.Zc, DT.Char, DT.Ucs, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval);
                JoinDef(DT.Char, DT.Char, DT.Char, DT.Ucs, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval);
                JoinDef(DT.Ucs, DT.Ucs, DT.Ucs, DT.Ucs, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval);
                JoinDef(DT.String, DT.Aval, DT.Aval, DT.Aval, DT.String, DT.Aval, DT.Aval, DT.Aval, DT.Aval);
                JoinDef(DT.Bool, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Bool, DT.Int, DT.Double, DT.Aval);
                JoinDef(DT.Int, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Int, DT.Int, DT.Double, DT.Aval);
                JoinDef(DT.Double, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Double, DT.Double, DT.Double, DT.Aval);
                JoinDef(DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval, DT.Aval);
            }

            return _joinTypes[(byte)leftType, (byte)rightType];
        }

        private static void JoinDef(DT left, DT z, DT c, DT u, DT s, DT b, DT i, DT d, DT a)
        {
            _joinTypes[(byte)left, 0] = z;
            _joinTypes[(byte)left, 1] = c;
            _joinTypes[(byte)left, 2] = u;
            _joinTypes[(byte)left, 3] = s;
            _joinTypes[(byte)left, 4] = b;
            _joinTypes[(byte)left, 5] = i;
            _joinTypes[(byte)left, 6] = d;
            _joinTypes[(byte)left, 7] = a;
        }

        public static DTX Merge(DT zType, DTX lTypeEx, DTX rTypeEx)
        {
            if (zType != DT.Aval)
            {
                // A simple result type always carries AvalFlags.None, which keeps the DTX rule
                // that simple types have no flags.
                return new DTX(zType, AvalFlags.None);
            }

            // Only the category flags of the two sides are kept. If either side is a simple type,
            // HasSimple is added, because its elements end up as simple values inside the Aval
            // result.
            var catflags = AvalFlags.CatFlags & (lTypeEx.Flags | rTypeEx.Flags);
            if (lTypeEx.Type != DT.Aval || rTypeEx.Type != DT.Aval)
            {
                catflags |= AvalFlags.HasSimple;
            }
            return new DTX(zType, catflags);
        }

        public static bool IsEqual(DTX a, DTX b) => a.Type == b.Type && a.Flags == b.Flags;

        /// <summary>
        /// Shared instance. DTX is immutable, so it can be reused safely.
        /// </summary>
        public static readonly DTX IsNested = new DTX(DT.Aval, AvalFlags.HasNested);
    }
}
