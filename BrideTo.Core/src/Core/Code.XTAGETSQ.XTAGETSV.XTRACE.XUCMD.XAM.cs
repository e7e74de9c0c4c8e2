/*
 * Defines several executable code nodes: two that assign the value on top of the interpreter stack
 * to a symbol, one that turns on tracing for the current frame, one that runs a user command from
 * a character argument, and one that binds arguments and enters a method's code block. Each node
 * does its work in Exec against the shared Apl state, which holds the value stack and the current
 * Si frame. The assignment nodes and XAM take their symbol when they are built and hand it to
 * XCHECK through GatherValenceChecks. The nodes that pop a value with PopKeep release that
 * reference in a finally block, so it is released on error as well.
 */
using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Assign quad variable
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal partial class XTAGETSQ : Code
    {
        internal XTAGETSQ(StackQueue<Sym> nameStack)
        {
            // The name stack must hold exactly one symbol, the assignment target; any other count
            // is an internal error.
            if (nameStack.Count != 1)
                throw new SystemError("XTAGETSQ nameStack.Count != 1");
            sym = nameStack.Pop();
        }

        internal override void
            Exec(Apl apl)
        {
            // Peek rather than Pop leaves the assigned value on the stack, so it is still there as
            // the expression's result after the assignment.
            var top = apl.Peek();
            sym.SetAval(apl, top);
            if (apl.IsWatching)
                apl.CheckWatchpoint(sym);
        }

        internal override
            ProfileItem FindProfile(Apl apl)
        {
            // Per-name profile items hang off the base item in a dictionary that is created on
            // first use, so each assigned quad name gets its own counter.
            Dictionary<string, ProfileItem> dict
                = base.FindProfile(apl).FindSource(() => new Dictionary<string, ProfileItem>());
            if (!dict.TryGetValue(sym.Name, out var pi))
                dict[sym.Name]
                    = pi
                      = new ProfileItem
                      {
                          Name = $"{sym.Name}←",
                          Type = ProfileType.Op
                      };
            var top = apl.Peek();
            // The assigned value is recorded as the right argument; it is read from the stack
            // without being consumed.
            return pi.Args(null, top, null); // On stack        
        }

        public override string
            ToString()
            => $"XTAGETSQ({sym.Name}) : Assign quad variable";

        internal override X X => X.XTAGETSQ;
    }

    /// <summary>
    /// Assign user variable
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [DevStatus(X.XTAGETSV, "CodeBy: Alex", "Done")]
    internal class XTAGETSV : Code
    {
        private Sym sym;

        internal XTAGETSV(StackQueue<Sym> nameStack)
        {
            if (nameStack.Count != 1)
                throw new SystemError("XTAGETSV nameStack.Count != 1");
            sym = nameStack.Pop();
        }

        internal override void Exec(Apl apl)
        {
            var top = apl.Peek();
            sym.SetAval(apl, top);
            if (apl.IsWatching)
                apl.CheckWatchpoint(sym);
        }

        internal override
            ProfileItem FindProfile(Apl apl)
        {
            // The profile is two-level: a one-slot array holds a single shared "⸨Var⸩←" item, and
            // beneath it a dictionary has one item per variable name.
            var pii = base.FindProfile(apl).FindSource(() => new ProfileItem[1]);
            var pi = pii[0];
            if (pi == null)
                pii[0]
                    = pi
                      = new ProfileItem
                      {
                          Name = $"⸨Var⸩←",
                          Type = ProfileType.Op
                      };
            var top = apl.Peek();
            var dict = pi.FindSource(() => new Dictionary<string, ProfileItem>());
            // The label takes the formatted value from the first assignment profiled under this
            // name; later assignments reuse that item unchanged.
            if (!dict.TryGetValue(sym.Name, out pi))
                dict[sym.Name]
                        = pi
                          = new ProfileItem
                          {
                              Name = $"({sym.Name})← " + ProfileItem.FormatArg(top),
                              Type = ProfileType.Arg
                          };
            return pi;
        }

        internal override void
            GatherValenceChecks(XCHECK xcheck)
            => xcheck.AddCheck(sym);

        public override string
            ToString()
            => $"XTAGETSV({sym.Name}) : Assign user variable";

        internal override X X => X.XTAGETSV;
    }

    /// <summary>
    /// Trace current execution
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [DevStatus(X.XTRACE, "CodeBy: Alex", "Done")]
    internal class XTRACE : Code
    {
        internal XTRACE()
        {
        }

        internal override void
            Exec(Apl apl)
        {
            // The trace flag goes on the current Si frame and is left set; the current function
            // and line are then written to output.
            apl.Si.Flags |= SiFlags.SFTRACE;
            apl.OnOutput(apl.FormatFnLn(true));
        }

        public override string
            ToString()
            => "XTRACE";

        internal override X X => X.XTRACE;
        internal override bool IsPrefix => true;
    }

    /// <summary>
    /// User command
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [DevStatus(X.XUCMD, "CodeBy: Alex", "CodeBy: Sam", "Done", "CheckBy: Alex")]
    [DevStatus(Q.UCMD, "CodeBy: Alex", "CodeBy: Sam", "Done", "CheckBy: Alex")]
    internal class XUCMD : Code
    {
        internal XUCMD()
        {
        }

        internal override void
            Exec(Apl apl)
        {
            // The argument is popped with a kept reference, and the finally block releases it
            // whether Ucmd succeeds or throws.
            var arg = apl.PopKeep();
            try
            {
                if (arg.Type != DT.Char && arg.Type != DT.Char && arg.Type != DT.Zc)
                    DomainError.Throw();
                // Arguments that are not character data are rejected with a domain error before
                // Ucmd receives the characters.
                Ucmd(apl, arg.GetChars(), true);
            }
            finally
            {
                arg?.ReleaseRef();
            }
        }

        public override string
            ToString()
            => "XUCMD";

        internal override X X => X.XUCMD;
    }

    /// <summary>
    /// Apply method
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [DevStatus(X.XAM, "CodeBy: Alex", "Done")]
    internal class XAM : Code
    {
        private Sym sym;

        internal XAM(Sym sym)
            => this.sym = sym;

        internal override void
            Exec(Apl apl)
        {
            var args = apl.PopKeep();
            try
            {
                var def = sym.Def;
                // Only a Method symbol is accepted; variables, functions and operators raise a
                // valence error, and any other kind raises a type check error.
                switch (def.Kind)
                {
                    case SymKind.Variable:
                    case SymKind.Function:
                    case SymKind.Operator:
                        throw new ValenceError($"Expected '{sym.Name}' to be a Method");
                    case SymKind.Method:
                        break;        // OK
                    default:
                        throw new TypeCheckError(def.Owner?.Name, "Method");
                }
                var cb = def.GetCodeBlock();
                // A new function frame is pushed before the arguments are bound; if binding
                // throws, the catch pops that frame so the Si stack is as it was before the call.
                apl.PushSi(SiType.FNDEF, cb, SiFlags.SFNORM);
                try
                {
                    var md = cb.MethodDef;
                    var ac = md.ArgCount;
                    // With several parameters the argument must be a scalar or vector with no more
                    // elements than parameters. For example, ac = 3 with a 2-element vector binds
                    // Pick(0) and Pick(1) to the first two tokens and null to the third.
                    if (ac > 1)
                    {
                        if (args.Rank > 1)
                            throw new RankError($"Method expected {ac} arguments");
                        var nelm = args.Nelm;
                        if (nelm > ac)
                            throw new LengthError($"Method expected {ac} arguments");
                        var i = 0;
                        foreach (var token in md.ArgTokens)
                            if (i < nelm)
                                token.SetArg(args.Pick(i++));
                            else
                                token.SetArg(null);
                    }
                    else if (ac == 1)
                        md.ArgTokens[0].SetArg(args);
                }
                catch
                {
                    apl.PopSi();
                    throw;
                }
            }
            finally
            {
                args?.ReleaseRef();
            }
        }

        internal override void
            GatherValenceChecks(XCHECK xcheck)
            => xcheck.AddCheck(sym);

        public override string
            ToString()
            => $"XAM({sym.Name}) : Apply user defined method";

        internal override X X => X.XAM;
    }

    [Flags]
    internal enum IpFlags : int
    {
        /// <summary>
        /// ok equals extendLeft | extendRight, and lengthError is the zero value with neither bit
        /// set.
        /// </summary>
        ok          = 3,
        extendLeft  = 2,
        extendRight = 1,
        lengthError = 0,
    }
}
