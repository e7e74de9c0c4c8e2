namespace BrideTo.Core
{
    /// <summary>
    /// Move control: copies single items from the array In to the array Out (of the same type) by
    /// flat position; nested items keep their reference counts through the AvalArray.
    /// </summary>
    internal class MoveCs
    {
        internal Aval In;
        internal Aval Out;

        internal MoveCs(Aval @in, Aval @out)
        {
            Init(@in, @out);
        }

        internal MoveCs(Ser ser)
        {
            In = ser.GetAval(nameof(In));
            Out = ser.GetAval(nameof(Out));
        }

        internal void GetObjectData(Ser ser)
        {
            ser.AddValue(nameof(In), In);
            ser.AddValue(nameof(Out), Out);
        }

        internal void Init(Aval @in, Aval @out)
        {
            In = @in;
            Out = @out;
        }

        /// <summary>
        /// Out[to] ← In[from].
        /// </summary>
        internal void Move(int from, int to)
        {
            if (In.Type != Out.Type)
            {
                Out.UnPick(to, In.Pick(from));
                return;
            }
            switch (In.Type)
            {
                case DT.Zc: Out.ZcValues[to] = In.ZcValues[from]; break;
                case DT.Char: Out.CharValues[to] = In.CharValues[from]; break;
                case DT.Ucs: Out.UcsValues[to] = In.UcsValues[from]; break;
                case DT.String: Out.StringValues[to] = In.StringValues[from]; break;
                case DT.Bool: Out.BoolValues[to] = In.BoolValues[from]; break;
                case DT.Int: Out.IntValues[to] = In.IntValues[from]; break;
                case DT.Double: Out.DoubleValues[to] = In.DoubleValues[from]; break;
                case DT.Aval: Out.AvalValues[to] = In.AvalValues[from]; break;
                default: throw new DomainError("");
            }
        }
    }
}
