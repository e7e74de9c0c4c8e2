using BrideTo.Data;

namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// Backs the ⎕WRE system function; WreObjectFake stands in for it when the feature is excluded.
    /// </summary>
    public interface IWreObject
    {
        string WreWorkspacePath { get; set; }
        IWindowsRuntimeExecutableInfo windowsRuntimeExecutableInfo { get; set; }
        /// <summary>
        /// Handle ⎕WRE 'New'
        /// </summary>
        /// <returns></returns>
        Aval WreNew();
        /// <summary>
        /// Handle ⎕WRE 'Load': Open and Load 'wrteiFilename'
        /// </summary>
        /// <param name="wrteiFilename"></param>
        /// <returns></returns>
        Aval WreLoad(string wrteiFilename);
        /// <summary>
        /// Handle ⎕WRE 'Create'
        /// </summary>
        /// <returns></returns>
        (Aval status, string message) WreCreate();
        /// <summary>
        /// handle ⎕WRE 'Run' with 'WrePath' and 'WaitForExitMs' (=0 to not wait for exit in ms)
        /// Returns: 'Status' 1 = started, 2 = failed; all others 'WrePathed.ExitCode', e.g.: 0 = OK, 1 = Err, 3 = unknown
        ///          'Message' leave empty if 'Status' = 1 or 2; otherwise, return commend-line-argument as passed to the WrePathed program
        /// </summary>
        /// <param name="wrePath"></param>
        /// <param name="waitForExitMs"></param>
        /// <returns></returns>
        Aval WreRun(string wrePath, int waitForExitMs, string cmdLineArgs);
        /// <summary>
        /// Handle ⎕WRE 'Save' to file 'wrteiFilename'
        /// </summary>
        /// <param name="wrteiFilename"></param>
        /// <returns></returns>
        Aval WreSave(string wrteiFilename);
        /// <summary>
        /// Makes a copy of the current WreInfo, Xml, and stores it as 'priorWreInfoXml'.
        /// This is used by the Error Processor to determine if the General Options
        /// Settings window is to be automatically displayed after the 'Create' function
        /// has occured.
        /// </summary>
        void SetPriorWreInfoXml();
        /// <summary>
        /// This intent of this method is to determine if we should automatically show
        /// the WreSettings window, with the current available information. It has to be
        /// checked for after any error is detected by the StatusBar.
        /// </summary>
        /// <returns></returns>
        bool CheckForWreInfoEdit();
    }
}
