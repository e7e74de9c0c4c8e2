using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// ⎕CWAXIS  Axis argument to the environment in which the function using ⎕CWAXIS was called. 
        /// </summary>
        /// <param name="apl"></param>
        /// <returns></returns>
        [DevStatus(Q.CWAXIS, "CodeBy: Alex", "Done")]
        internal static Aval CWAXIS(Apl apl)
        {
            // All ⎕CW* functions read from the same caller-environment lookup, keyed by which
            // system function is asking.
            return apl.CWQuadPrimArgs(Q.CWAXIS);
        }
        /// <summary>
        /// ⎕CWLARG Left argument to the environment in which the function using ⎕CWLARG was called. 
        /// </summary>
        /// <param name="apl"></param>
        /// <returns></returns>
        [DevStatus(Q.CWLARG, "CodeBy: Alex", "Done")]
        internal static Aval CWLARG(Apl apl)
        {
            return apl.CWQuadPrimArgs(Q.CWLARG);
        }
        /// <summary>
        /// ⎕CWRARG Right argument to the environment in which the function using ⎕CWRARG was called.
        /// </summary>
        /// <param name="apl"></param>
        /// <returns></returns>
        [DevStatus(Q.CWRARG, "CodeBy: Alex", "Done")]
        internal static Aval CWRARG(Apl apl)
        {
            return apl.CWQuadPrimArgs(Q.CWRARG);
        }

        /// <summary>
        /// ⎕CWRES   Result of evaluating the expression within the environment in which the function using 
        /// ⎕CWRES was called.
        /// </summary>
        /// <param name="apl"></param>
        /// <returns></returns>
        [DevStatus(Q.CWRES, "CodeBy: Alex", "Done")]
        internal static Aval CWRES(Apl apl)
        {
            return apl.CWQuadPrimArgs(Q.CWRES);
        }

        /// <summary>
        /// ⎕CWSUB an array representing the current-calling and caller respective environments in
        /// which the primitives ⎕CW* apply. Missing elements are given as "null".
        /// Returns null if the environments are not available as a nested array.
        /// </summary>
        /// <param name="apl"></param>
        /// <returns></returns>
        [DevStatus(Q.CWSUB, "CodeBy: Alex", "Done")]
        internal static Aval CWSUB(Apl apl)
        {
            // Only a nested result is passed on; any other type, or no environment at all, returns
            // null.
            var av = apl.CWQuadPrimArgs(Q.CWSUB);
            if (av is null || av.Type != DT.Aval)
                return null;
            Aval nested = new Aval(DT.Aval, av.Nelm);
            var avValues = av.AvalValues;
            var nestedValues = nested.AvalValues;
            // Null slots become the text "null", so the result always has the same element count
            // as the source.
            for (int i = 0; i < nestedValues.Length; i++)
            {
                if (avValues[i] is not null)
                {
                    nestedValues[i] = avValues[i];
                }
                else
                {
                    nestedValues[i] = new Aval("null");
                }
            }
            // Demote may reduce the nested array to a simpler type when its items allow it.
            return Aval.Demote(nested);
        }

        /// <summary>
        /// ⎕CWVAL Value of a namespace variable.
        /// </summary>
        /// <param name="apl"></param>
        /// <returns></returns>
        [DevStatus(Q.CWVAL, "CodeBy: Alex", "Done")]
        internal static Aval CWVAL(Apl apl)
        {
            return apl.CWQuadPrimArgs(Q.CWVAL);
        }

    }
}
