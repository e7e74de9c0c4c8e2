/*
 * Gathers process and environment details into a ten-element nested vector whose slot order is
 * fixed by the index assignments below. The Process object is disposed as soon as its fields have
 * been read.
 */
namespace BrideTo.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.SYSINIT, "CodeBy: Alex",
                             "Done")]
        internal static Aval SYSINIT(Apl apl)
        {
            List<Aval> avEnvNames = [];
            List<Aval> avEnvValues = [];

            // Slots 0, 4, 7 and 8 come from the current process, and every other slot comes from
            // Environment.
            Aval av = new(DT.Aval, new int[] { 10 });
            AvalArray aa = av.AvalValues;
            aa[1] = Aval.MakeChars(Environment.Version.ToString());
            aa[2] = Aval.MakeChars(Environment.CommandLine);
            IDictionary environmentVariables = Environment.GetEnvironmentVariables();
            foreach (DictionaryEntry de in environmentVariables)
            {
                avEnvNames.Add(Aval.MakeChars(de.Key.ToString()));
                avEnvValues.Add(Aval.MakeChars((string)de.Value));
            }
            // The environment variables become an N by 2 matrix filled row-major, with the name at
            // 2i and the value at 2i+1. They appear in the dictionary's enumeration order, which
            // is not sorted.
            aa[3] = new Aval(DT.Aval, new int[] { avEnvNames.Count, 2 });
            for (int i = 0; i < avEnvNames.Count; i++)
            {
                aa[3].UnPick(2 * i, avEnvNames[i]);
                aa[3].UnPick(1 + 2 * i, avEnvValues[i]);
            }
            aa[3].IpDemote();
            aa[5] = Aval.MakeChars(Environment.MachineName);
            aa[6] = new Aval(Environment.ProcessorCount);
            aa[9] = Aval.MakeChars(Environment.GetCommandLineArgs());

            using (Process p = Process.GetCurrentProcess())
            {
                aa[0] = new Aval(p.Id);
                aa[4] = Aval.MakeChars(p.ProcessName);
                aa[7] = Aval.MakeChars(p.MainWindowTitle);
                // A process with no main window has a zero MainWindowHandle, so this slot is 0 in
                // that case.
                aa[8] = new Aval(p.MainWindowHandle.ToInt32());
            }
            av.IpDemote();

            return av;
        }
    }
}
