/*
 * Lets a ⎕CSE plug-in reach the interpreter by forwarding each call to the Apl instance it was
 * built with. Work it starts is tagged Who.Cse, and its reason text is wrapped so the state
 * indicator entry ignores its argument.
 */
using System;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using BrideTo.Data;
using Microsoft.Extensions.Logging;

namespace BrideTo.Core.Cse
{
    /// <summary>
    /// The interpreter's side of ICseAplHost: what a ⎕CSE plug-in given through Apl.CseTools
    /// calls back into, over the same Apl members the in-core CseInstance uses.
    /// </summary>
    internal class CseAplHost : ICseAplHost
    {
        private readonly Apl apl;

        public CseAplHost(Apl apl)
        {
            this.apl = apl;
        }

        public ILogger Logger => apl.Logger;

        public IAplSysState SysState => apl.aplSysState;

        public string NormalizeNewLine(string input, string newLine) => apl.NormalizeNewLine(input, newLine);

        public Aval ExecuteAndWait(string expression, Func<string> reason, bool wantResult)
        {
            Aval res = null;
            // Each call gets a fresh Guid.
            var task = apl.ExecAsync(expression, Who.Cse, Guid.NewGuid(), ExStepFlags.None, si => reason(), null, wantResult);
            // Without wantResult, res stays null and the call only blocks until the task ends.
            if (wantResult) task.Wait(out res);
            else task.Wait();
            return res;
        }

        public void CallFunction(string functionName, Aval right, Func<string> reason)
            => apl.Call(functionName, null, right, Who.Cse, si => reason());

        /// <summary>
        /// Who.Any is the mask of callers whose pending work may run while this work proceeds.
        /// </summary>
        public void RunAllowingCallbacks(Func<string> reason, Action work)
            => apl.Wait(Who.Cse, Who.Any, si => reason(), work, null);

        public Aval SplitCharMatrix(Aval charMatrix) => Quad.SPLIT(apl, null, charMatrix);

        public string ValidateAplName(string name) => Apl.CheckName(name);
    }
}
