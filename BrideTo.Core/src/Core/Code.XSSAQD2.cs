/*
 * Applies a quad function dyadically to a location, reserving two eil slots as the dyadic
 * primitive form does. Exec dispatches on the quad number. Replicate and expand reuse the
 * primitive path by calling xssApdLoc with slash or backslash, and any other quad function raises
 * a NonceError. FindProfile peeks alpha at the top and omega through PeekRight.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAQD2LOC, "CodeBy: Morgan", "Done")]
        internal class XSSAQD2LOC : Code
        {
            QDef qdef;
            int eil;

            internal XSSAQD2LOC(QDef qdef, ref int eil)
            {
                this.qdef = qdef;
                this.eil = eil;
                // With eil 0 on entry, this instance stores 0 and the counter moves to 2.
                eil += 2;
            }
            internal override void Exec(Apl apl)
            {
                switch (qdef.qnum)
                {
                    // Q.REPL goes through the same interpreter entry as the dyadic slash
                    // primitive, using this instance's stored index.
                    case Q.REPL: 
                        apl.xssApdLoc('/', eil);
                        break;
                    case Q.EXPAND: 
                        // Q.EXPAND likewise becomes the backslash primitive on the same path.
                        apl.xssApdLoc('\\', eil);
                        break;
                    default:
                        throw new NonceError("");
                }
            }
            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<string,ProfileItem>());
                if (!profileItemDictionary.TryGetValue(qdef.name,out var item)) 
                    profileItemDictionary[qdef.name] = item 
                        = new ProfileItem() { Name = qdef.name + " (Dyadic)", Type = ProfileType.Op };
                var alpha = apl.Peek();
                var omega = apl.PeekRight();
                return item.Args(alpha,omega,null);;  
            }
            public override string ToString()
            {
                return $"XSSAQD2LOC({qdef.name})@{eil} : Apply quad fn dyadically to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAQD2LOC;
        }
    }
}
