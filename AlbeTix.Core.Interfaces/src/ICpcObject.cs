using BrideTo.Data;

namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// Backs the ⎕CPC system function; CpcObjectFake stands in for it when the feature is excluded.
    /// </summary>
    public interface ICpcObject
    {
        string CpcWorkspacePath { get; set; }
        string PublicFunctionDefinitions { get; set; }
        /// <summary>
        /// The component settings that New, Load, Save and Create act on.
        /// </summary>
        ICrossPlatformComponentInfo crossPlatformComponentInfo { get; set; }
        /// <summary>
        /// Handle ⎕CPC 'New'
        /// </summary>
        /// <returns></returns>
        Aval CpcNew();
        /// <summary>
        /// Handle ⎕CPC 'Load': Open and Load 'cpciFilename'
        /// </summary>
        /// <param name="cpciFilename"></param>
        /// <returns></returns>
        Aval CpcLoad(string cpciFilename);
        /// <summary>
        /// Handle ⎕CPC 'Create'
        /// </summary>
        /// <returns></returns>
        (Aval status, string message) CpcCreate();
        /// <summary>
        /// Handle ⎕CPC 'Save' to file 'wrteiFilename'
        /// </summary>
        /// <param name="wrteiFilename"></param>
        /// <returns></returns>
        Aval CpcSave(string wrteiFilename);
        /// <summary>
        /// Makes a copy of the current CpcInfo, Xml, and stores it as 'priorCpcInfoXml'.
        /// This is used by the Error Processor to determine if the General Options
        /// Settings window is to be automatically displayed after the 'Create' function
        /// has occured.
        /// </summary>
        void SetPriorCpcInfoXml();
        /// <summary>
        /// This intent of this method is to determine if we should automatically show
        /// the CpcSettings window, with the current available information. It has to be
        /// checked for after any error is detected by the StatusBar.
        /// </summary>
        /// <returns></returns>
        bool CheckForCpcInfoEdit();
    }
}
