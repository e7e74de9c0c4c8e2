/*
 * Loads an APL workspace embedded as a manifest resource into an AplEngine when constructed,
 * passes an array of doubles to the workspace's "SqRts" function, unpacks its three results into a
 * tuple, and disposes the engine in Dispose. Separately, it reads an embedded XML manifest of
 * additional resources and writes each selected one to disk, either as a copied file or as an
 * extracted zip folder. That writing step reports problems through a bool and a message instead of
 * throwing, and does not use the engine.
 */
using System;
using System.Reflection;
using System.Linq;
using BrideTo.Data;
using APL64.ClassLibraryServices;

namespace CpcJs
{
    public class CpcJsClass : IDisposable
    {
        /// <summary>
        /// Created once by the constructor, used by SqRts and released by Dispose.
        /// </summary>
        private AplEngine _aplEngine;

        public CpcJsClass()
        {
            try
            {
                var ExecAssembly = this.GetType().Assembly;
                var ManifestResourceNamesArr = ExecAssembly.GetManifestResourceNames();
                // Takes the first resource whose name ends with the workspace name, ignoring case;
                // if none matches, DefaultIfEmpty yields null, and that null is what gets passed
                // to GetManifestResourceStream.
                var apl_w_s_PathInAssembly = ManifestResourceNamesArr.Where(e => e.EndsWith("RtStartUpFiles.CpcJs.ws64", System.StringComparison.InvariantCultureIgnoreCase)).DefaultIfEmpty(default(string)).First();
                var aplEngineFactory = new EngineFactory();
                _aplEngine = aplEngineFactory.CreateAplEngine(ExecAssembly.GetManifestResourceStream(apl_w_s_PathInAssembly),"CpcJsClass");
            }
            catch
            {
                // A bare throw keeps the original exception and stack trace, so a failed load
                // surfaces unchanged to whoever constructs the object.
                throw;
            }
        }
        
        /// <summary>
        /// The workspace's result is read by position: item 0 as bool, item 1 as string, item 2 as
        /// double array, so it must return at least three items in that order.
        /// </summary>
        public (bool HasInternetErr, string HtmlOutput, double[] Set4GraphVals) SqRts(double[] X)
        {
            try
            {
                var X_aplVal = _aplEngine.FromCs(X);

                var results_aplVal = _aplEngine.CallMethod("SqRts", X_aplVal);

                _aplEngine.ToCs(results_aplVal[0], out bool hasInternetErr);
                _aplEngine.ToCs(results_aplVal[1], out string htmlOutput);
                _aplEngine.ToCs(results_aplVal[2], out double[] set4GraphVals);
                
                return (hasInternetErr, htmlOutput, set4GraphVals);
            }
            catch (System.Exception apl_ex)
            {
                // Only the message survives; the original exception type, stack trace and inner
                // exception are dropped.
                throw new System.Exception(apl_ex.Message);
            }
        }
        
        public void Dispose()
        { 
            _aplEngine?.Dispose();
        } 

        /// <summary>
        /// Materializes every listed file (no selection) and discards the resource names and the
        /// manifest XML.
        /// </summary>
        public bool MaterializeAdditionalFiles(out string[] materializedFiles, out string errMsg)
        {
             return MaterializeAdditionalFiles(
                            materializedFiles: out materializedFiles, 
                            errMsg: out errMsg, 
                            resourceNames: out _,
                            addnlFilesInfoXml: out _,
                            selectedFiles: null);
        }
        
        /// <summary>
        /// Flow: find the embedded manifest, copy it out as text, then for each AddnFile entry that
        /// is selected, resolve a target path and write the resource there unless it exists and
        /// Overwrite is off.
        /// </summary>
        public bool MaterializeAdditionalFiles(
                                        out string[] materializedFiles, 
                                        out string errMsg, 
                                        out string[] resourceNames,
                                        out string addnlFilesInfoXml,
                                        System.Collections.Generic.List<string> selectedFiles = null)
        {
            // All outputs are set first so that every exit, including the catch, returns defined
            // values.
            bool isOk = true;
            errMsg = string.Empty;
            materializedFiles = Array.Empty<string>();
            resourceNames = Array.Empty<string>();
            addnlFilesInfoXml = string.Empty;
            var materializedFilesList = new System.Collections.Generic.List<string>();
            
            try
            {
                var thisExecutable = System.Reflection.Assembly.GetExecutingAssembly();
                resourceNames = thisExecutable.GetManifestResourceNames();
                
                var addnlFilesInfoXmlPath = resourceNames.Where
                                            (e => e.EndsWith("RtStartUpFiles.AddnlFilesRuntimeInfo.xml", System.StringComparison.InvariantCultureIgnoreCase))
                                            .DefaultIfEmpty()
                                            .First();

                using (var stream = addnlFilesInfoXmlPath == null ?
                                null : thisExecutable.GetManifestResourceStream(addnlFilesInfoXmlPath))
                {                                        
                    // A missing manifest still counts as success but sets a non-empty errMsg, so
                    // callers must check the return value, not errMsg.
                    if (stream == null) {
                        isOk = true;
                        errMsg = "MaterializeAdditionalFiles: Succeeded: No 'additional' files were embedded in the CPC";
                    }
                    else
                    {
                        var addnlFilesInfoDoc = System.Xml.Linq.XElement.Load(stream, System.Xml.Linq.LoadOptions.PreserveWhitespace);
                        var xmlDocument = new System.Xml.XmlDocument();
                        // Returns the whole manifest, whitespace preserved, as an XML string.
                        addnlFilesInfoXml = xmlDocument.ReadNode(addnlFilesInfoDoc.CreateReader()).OuterXml;
                
                        var addnlFilesInfo = addnlFilesInfoDoc.Descendants(System.Xml.Linq.XName.Get("AddnFile"));
                        var AppExeDir = System.AppDomain.CurrentDomain.BaseDirectory;
                        // Directory of the program path from the command line; it can differ from
                        // the domain base directory used for "RuntimePath".
                        var CurrentExeDir = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs().First());
                        if (string.IsNullOrWhiteSpace(CurrentExeDir))
                        {
                            errMsg = "MaterializeAdditionalFiles failed: ExePath is empty";
                            isOk = false;
                        }
                        else
                        {
                            foreach (var addnlFileInfo in addnlFilesInfo)
                            {
                                // If an entry lacks any expected child element, .Value throws
                                // here, the catch ends the loop, and files already written stay on
                                // disk.
                                var ResourceName = addnlFileInfo.Element(System.Xml.Linq.XName.Get("ResourceName")).Value;
                                // Null means all entries; otherwise ResourceName must match a list
                                // item exactly, case included.
                                if (selectedFiles == null || selectedFiles.Contains(ResourceName))
                                {
                                    var BaseTargetPath = addnlFileInfo.Element(name: System.Xml.Linq.XName.Get("BaseTargetPath")).Value;
                                    var TargetPathSuffix = addnlFileInfo.Element(System.Xml.Linq.XName.Get("TargetPathSuffix")).Value;
                                    // "true" in any letter case counts as true; any other text
                                    // counts as false.
                                    var Overwrite = addnlFileInfo.Element(System.Xml.Linq.XName.Get("Overwrite")).Value.ToUpper() == "TRUE";
                                    var IsFolder = addnlFileInfo.Element(System.Xml.Linq.XName.Get("IsFolder")).Value.ToUpper() == "TRUE";

                                    string TargetPath;
                                    // Example: "RuntimePath" with suffix "data\a.txt" gives the
                                    // base directory plus "data\a.txt"; "CustomPath" or any
                                    // unknown value uses the suffix as-is.
                                    switch (BaseTargetPath)
                                    {
                                        case "ExecutablePath": TargetPath = System.IO.Path.Combine(CurrentExeDir, TargetPathSuffix); break;
                                        case "RuntimePath": TargetPath = System.IO.Path.Combine(AppExeDir, TargetPathSuffix); break;
                                        case "CustomPath": default: TargetPath = TargetPathSuffix; break;
                                    }
                                    
                                    // File.Exists is false for a directory, so folder entries are
                                    // extracted again on every call.
                                    if (Overwrite || !System.IO.File.Exists(TargetPath)) //!File.Exists only true when materialized for the first time 
                                    {
                                        using (var stream_2 = thisExecutable.GetManifestResourceStream(ResourceName))
                                        {
                                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(TargetPath));      
                                            if (IsFolder)
                                            {
                                                // Zip contents overwrite existing files, and
                                                // extracted folders are not added to the
                                                // materialized list.
                                                System.IO.Compression.ZipFile.ExtractToDirectory(stream_2, TargetPath, overwriteFiles: true);
                                            }
                                            else
                                            {
                                                // Deleting first means File.Create starts from an
                                                // empty file.
                                                if (System.IO.File.Exists(TargetPath)) System.IO.File.Delete(TargetPath);
                                                using (var destination = System.IO.File.Create(TargetPath))
                                                {
                                                    // Rewinds to the start so the whole resource is
                                                    // copied.
                                                    stream_2.Seek(0, System.IO.SeekOrigin.Begin);
                                                    stream_2.CopyTo(destination);
                                                    materializedFilesList.Add(TargetPath);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isOk = false;
                errMsg = "MaterializeAdditionalFiles failed: "+ex.Message;
            }
            // Reached after both success and failure, so a partial list is returned when an error
            // stops the loop.
            materializedFiles = materializedFilesList.ToArray();
            return isOk;
        }
    }
}
