/*
 * Queries, removes or defines function-key definitions kept in apl.pfDefns.pfDefnsList. An integer
 * right argument queries the list when it is 0 or positive and removes an entry when it is
 * negative. A 3-item nested vector of key number, action text and redefinable flag replaces any
 * entry for that key. Query results are n×3 nested matrices of key, action and a 1 or 0 for
 * redefinable, and the call is refused in the runtime system.
 */
using AlbeTix.Common.Session;
using BrideTo.Data;
using System;
using System.Linq;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.PF, "CodeBy: Corin", "Done")]
        internal static Aval PF(Apl apl, Aval left, Aval right)
        {
            if (apl.IsRunTime)
                throw new DomainError("⎕PF: Not available in APL64 runtime");

            if (right.Type == DT.Int || right.Type == DT.Bool)
            {
                int keyNum = right.GetInt();
                Aval ret=null;
                // Zero lists every definition: rows are appended one at a time with OVER onto a
                // 0×3 start, so an empty list returns 0×3.
                if (keyNum == 0)
                {
                    if (apl.pfDefns.pfDefnsList.Count == 0)
                        ret = new Aval(DT.Aval, new int[] { 0, 3 });
                    else
                    {
                        ret = new Aval(DT.Aval, new int[] { 0, 3 });
                        for (int i = 0; i < apl.pfDefns.pfDefnsList.Count; i++)
                        {
                            Aval scalarElement = new Aval(DT.Aval, new int[] { 3 });
                            scalarElement.AvalValues[0] = new Aval(apl.pfDefns.pfDefnsList[i].pfKeyNum);
                            scalarElement.AvalValues[1] = new Aval(apl.pfDefns.pfDefnsList[i].pfAction);
                            scalarElement.AvalValues[2] = new Aval(apl.pfDefns.pfDefnsList[i].pfKeyActionOption == PfKeyActionOption.NotRedefinable ? 0 : 1);
                            ret = OVER(apl, ret, scalarElement);
                        }
                    }
                }
                else if (keyNum > 0)
                {
                    // A positive key returns its single definition as a 1×3 matrix, or 0×3 when no
                    // entry has that key.
                    IPfDefn oldDefn = apl.pfDefns.pfDefnsList.FirstOrDefault(elt => elt.pfKeyNum == Math.Abs(keyNum) );
                    if(oldDefn!=null)
                    {
                        Aval scalarElement = new Aval(DT.Aval, new int[] { 3 });
                        scalarElement.AvalValues[0] = new Aval(oldDefn.pfKeyNum);
                        scalarElement.AvalValues[1] = new Aval(oldDefn.pfAction);
                        scalarElement.AvalValues[2] = new Aval(oldDefn.pfKeyActionOption == PfKeyActionOption.NotRedefinable ? 0 : 1);
                        ret = new Aval(DT.Aval, new int[] { 0, 3 });
                        ret = OVER(apl, ret, scalarElement);
                    }
                    else
                        ret = new Aval(DT.Aval, new int[] { 0, 3 });
                }
                else
                {
                    // TakeWhile counts the entries before the first match, so an index equal to
                    // Count means no entry has that key and nothing is removed.
                    int index = apl.pfDefns.pfDefnsList.TakeWhile(elt => elt.pfKeyNum != Math.Abs(keyNum)).Count();
                    if(index < apl.pfDefns.pfDefnsList.Count)
                        apl.pfDefns.pfDefnsList.RemoveAt( index );

                    ret = Aval.Const(MC.MC0RHO0);
                }
                    
                ret.IpDemote();
                return ret;
            }
            else if (right.Type == DT.Aval)
            {
                if (right.Rank != 1)
                    throw new RankError();

                if (right.Shape[0] != 3)
                    throw new LengthError();

                int pfKeyNum = right.AvalValues[0].GetInt();
                // Removing earlier entries for the key keeps at most one definition per key in the
                // list.
                apl.pfDefns.pfDefnsList.RemoveAll(elt => elt.pfKeyNum == pfKeyNum);

                IPfDefn newDefn = apl.ServiceLocator.Resolve<IPfDefn>();
                newDefn.pfKeyNum = pfKeyNum;
                newDefn.pfAction = right.AvalValues[1].GetString();
                if(String.IsNullOrEmpty(newDefn.pfAction))
                    throw new ValueError();

                // The third item is read as a boolean; true marks the new definition redefinable.
                bool isRedefinable = right.AvalValues[2].GetBool();
                newDefn.pfKeyActionOption = isRedefinable ? PfKeyActionOption.Redefinable : PfKeyActionOption.NotRedefinable;

                apl.pfDefns.pfDefnsList.Add(newDefn);
                return Aval.Const(MC.MC0RHO0);
            }
            else
                throw new DomainError();

        }
    }
}
