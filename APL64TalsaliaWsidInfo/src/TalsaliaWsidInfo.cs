/*
 * Runs an APL workspace embedded in this assembly and reads six text values from it. The
 * constructor finds the workspace resource by its name suffix and starts an engine from that
 * stream, and the instance holds the engine until Dispose. WsidAndOtherInfo calls one APL function
 * through that engine and converts each element of its result to a C# string, so it needs an
 * instance that has not been disposed.
 */
using APL64.ClassLibraryServices;

using BrideTo.Data;

using System;
using System.Linq;

namespace APL64TalsaliaWsidInfo
{
    public class TalsaliaWsidInfo : IDisposable
    {
        private AplEngine _AplEngine;

        public TalsaliaWsidInfo()
        {
            try
            {
                var assembly = GetType().Assembly;
                var streamNames = assembly.GetManifestResourceNames();
                // The match ignores case, and if several resources end with this suffix, the first
                // one listed is used.
                var startUpFilesStreamName = streamNames.Where(e => e.EndsWith(@"RtStartUpFiles.APL64TalsaliaWsidInfo.ws64", comparisonType: StringComparison.InvariantCultureIgnoreCase)).DefaultIfEmpty(null).First();

                EngineFactory engineFactory = new();
                _AplEngine = engineFactory.CreateAplEngine(assembly.GetManifestResourceStream(startUpFilesStreamName), "TalsaliaWsidInfo");
            }
            catch
            {
                throw;
            }
        }

        public (string, string, string, string, string, string) WsidAndOtherInfo()
        {
            try
            {
                // Elements 0 to 5 of the result map, in order, onto the six tuple items.
                var wsidAndOtherInfo = _AplEngine.CallMethod("WsidAndOtherInfo", null);
                _AplEngine.ToCs(wsidAndOtherInfo[0], out string wsid);
                _AplEngine.ToCs(wsidAndOtherInfo[1], out string versionString);
                _AplEngine.ToCs(wsidAndOtherInfo[2], out string hosterOrg);
                _AplEngine.ToCs(wsidAndOtherInfo[3], out string serial);
                _AplEngine.ToCs(wsidAndOtherInfo[4], out string license2String);
                _AplEngine.ToCs(wsidAndOtherInfo[5], out string buildId);

                return (wsid, versionString, hosterOrg, serial, license2String, buildId);
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception that holds only the original message.
                throw new Exception(ex.Message);
            }
        }

        public void Dispose()
        {
            _AplEngine?.Dispose();
        }
    }
}
