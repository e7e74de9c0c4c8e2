/*
 * Implements ICpcObject without doing any work. The three properties are plain auto-properties
 * that keep whatever is assigned, so callers can set and read them freely. Every method calls
 * NonceError.Throw first. The return after each call only gives the compiler a value on every
 * path: null, false, or a tuple.
 */
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces.Fakes
{
    public class CpcObjectFake : ICpcObject
    {
        public string CpcWorkspacePath { get; set; }
        public string PublicFunctionDefinitions { get; set; }

        public ICrossPlatformComponentInfo crossPlatformComponentInfo { get; set; }

        public Aval CpcNew()
        {
            BrideTo.Data.NonceError.Throw();
            return null;
        }

        public Aval CpcLoad(string cpciFilename)
        {
            BrideTo.Data.NonceError.Throw();
            return null;
        }

        /// <summary>
        /// The fallback tuple keeps the interface's status and message shape, pairing a null status
        /// with string.Empty instead of a null message.
        /// </summary>
        public (Aval status, string message) CpcCreate()
        {
            BrideTo.Data.NonceError.Throw();
            return (null, string.Empty);
        }

        public Aval CpcSave(string wrteiFilename)
        {
            BrideTo.Data.NonceError.Throw();
            return null;
        }

        public void SetPriorCpcInfoXml()
        {
            BrideTo.Data.NonceError.Throw();
            return;
        }

        public bool CheckForCpcInfoEdit()
        {
            BrideTo.Data.NonceError.Throw();
            return false;
        }
    }
}
