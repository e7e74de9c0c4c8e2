/*
 * Implements IWreObject without doing any work. WreWorkspacePath and windowsRuntimeExecutableInfo
 * are plain auto-properties that keep assigned values. Every method calls NonceError.Throw and
 * then returns a placeholder of null, false, or a null status paired with string.Empty.
 */
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces.Fakes
{
    public class WreObjectFake : IWreObject
    {
        public string WreWorkspacePath { get; set; }

        public IWindowsRuntimeExecutableInfo windowsRuntimeExecutableInfo { get; set; }

        public Aval WreNew()
        {
            NonceError.Throw();
            return null;
        }

        public Aval WreLoad(string wrteiFilename)
        {
            NonceError.Throw();
            return null;
        }

        public (Aval status, string message) WreCreate()
        {
            NonceError.Throw();
            return (null, string.Empty);
        }

        /// <summary>
        /// The path, wait time and argument string are ignored, so no process is started, whatever
        /// the waitForExitMs value.
        /// </summary>
        public Aval WreRun(string wrePath, int waitForExitMs, string cmdLineArgs)
        {
            NonceError.Throw();
            return null;
        }

        public Aval WreSave(string wrteiFilename)
        {
            NonceError.Throw();
            return null;
        }

        public void SetPriorWreInfoXml()
        {
            NonceError.Throw();
            return;
        }

        public bool CheckForWreInfoEdit()
        {
            NonceError.Throw();
            return false;
        }
    }
}
