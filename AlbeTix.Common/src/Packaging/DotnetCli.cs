/*
 * Runs the dotnet tool as a hidden child process and captures its standard output and standard
 * error. Event handlers append each non-empty line to one of two buffers. After the process exits,
 * Run wraps both buffers in a DotnetCliResult, whose constructor turns null text into empty text.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace AlbeTix.Common.Packaging
{
    public sealed class DotnetCliResult
    {
        public DotnetCliResult(string standardOutput, string standardError)
        {
            StandardOutput = standardOutput ?? string.Empty;
            StandardError = standardError ?? string.Empty;
        }

        public string StandardOutput { get; }
        public string StandardError { get; }
        /// <summary>
        /// Based only on standard-error text; the exit code is never read, so a warning printed by
        /// a successful command also sets this.
        /// </summary>
        public bool HasErrorOutput => StandardError.Length > 0;
    }

    public static class DotnetCli
    {
        public static DotnetCliResult Run(string arguments)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException(nameof(arguments));
            }

            var output = new StringBuilder();
            var error = new StringBuilder();

            var startInfo = new ProcessStartInfo
            {
                FileName = "dotnet",
                Arguments = arguments,
                CreateNoWindow = true,
                ErrorDialog = false,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };

            using (var process = new Process())
            {
                process.StartInfo = startInfo;
                process.OutputDataReceived += (_, e) =>
                {
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        output.AppendLine(e.Data);
                    }
                };
                process.ErrorDataReceived += (_, e) =>
                {
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        error.AppendLine(e.Data);
                    }
                };

                process.Start();
                // Reading begins before the wait, so neither pipe can fill up and block the child
                // while the parent waits.
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();
                // The parameterless wait also waits for the redirected streams to end, so both
                // buffers are complete below.
                process.WaitForExit();

                return new DotnetCliResult(output.ToString(), error.ToString());
            }
        }
    }
}
