/*
 * Splits the ⎕PDist arguments into an object name, a command and optional extra arguments, and
 * passes them to apl.PDistObject.QdPDist, which produces the result. Without a left argument, the
 * name set through ⎕PDISTSELF is used. A name of # marks a self call or command.
 */
using System;
using System.Numerics;
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {
        [DevStatus(Q.PDIST, "CodeBy: Sam", "Need to do unit testing", null, null, null, null, null, null, null, 20)]
        internal static Aval PDIST(Apl apl, Aval avLeft, Aval avRight) {
            string selfName;
            string cmd;
            Aval extraArgs=null;

            // A stored name that is only white space counts as unset, so it raises a DomainError
            // just like an empty one.
            if (avLeft == null) {
                if (string.IsNullOrWhiteSpace(apl.PDistObject.PDistSelf))
                    throw new DomainError("⎕PDist: Left argument");
                selfName = apl.PDistObject.PDistSelf;
            } else {
                selfName = avLeft.GetString();
            }
            bool isSelfCallOrCmd = selfName == "#";

            switch (avRight.Rank) {
                case 0:
                case 1:
                    switch (avRight.Type) {
                        case DT.Zc:
                        case DT.Char:
                        case DT.String:
                            // The command text is passed on as given, with no trimming or
                            // upper-casing.
                            cmd = avRight.GetString();
                            break;
                        case DT.Aval:
                            // For a nested right argument the first item is the command, and
                            // extraArgs holds the items after it.
                            cmd = avRight.Pick(0).GetString();
                            extraArgs = Prim.Take(apl,new Aval(1),avRight,false);
                            break;
                        default:
                            throw new DomainError("⎕MATHNET: right argument");
                    }
                    break;
                default:
                    throw new RankError("⎕MATHNET: right argument");
            }
            return apl.PDistObject.QdPDist(apl,selfName,cmd,isSelfCallOrCmd,extraArgs);
        }
    }
}
