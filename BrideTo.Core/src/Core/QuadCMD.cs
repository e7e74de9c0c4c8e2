/*
 * Implements ⎕CMD: it checks a character command and an optional numeric mode, then runs the
 * command through the host shell in a child process under apl.Wait. The mode decides whether the
 * window is hidden, whether the call waits for the child, and whether it runs elevated. DosCmd
 * builds and starts the process and, when waiting, polls until the child ends or the token is
 * cancelled. CMD returns Aval.Const(MC.MCZERO) whatever DosCmd reports.
 */
using BrideTo.Data;
using System;
using System.Diagnostics;
using System.Threading;

namespace BrideTo.Core
{
    /// <summary>
    ///     QuadCMD:  @@ - Execute a command in "cmd.exe".
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        ///     QuadCMD:  @@ - Execute a command in "cmd.exe".
        /// </summary>
        [DevStatus(Q.CMD,
            "CodeBy: Blake", "CodeBy: Avery",
            "Done",
            "TestBy: Devon"
        )]
        internal static Aval CMD(Apl apl, Aval left, Aval right)
        {
            int type = 0;
            bool admin = false;

            if (right.Rank > 1)
            {
                RankError.Throw();
            }

            if (!right.IsChar())
            {
                DomainError.Throw();
            }

            if (left == null)
            {
                type = 0;
            }
            else
            {
                var lt = left.Type;
                if (lt < DT.Bool || lt > DT.Ucs)
                {
                    DomainError.Throw();
                }

                var larg = left.AsInt();

                if (larg.Length != 1)
                {
                    LengthError.Throw();
                }

                // Modes map to an internal type: 0→1 (no wait), 1→0 (wait), 2→3 (hidden, no wait)
                // and 3→2 (hidden, wait). Modes 4 to 7 repeat these with admin set, a missing left
                // argument acts like mode 1, and anything else, negatives included, is a DOMAIN
                // ERROR.
                switch (larg[0])
                {
                    case 0:
                    case 4:
                        type = 1;
                        break;
                    case 1:
                    case 5:
                        type = 0;
                        break;
                    case 2:
                    case 6:
                        type = 3;
                        break;
                    case 3:
                    case 7:
                        type = 2;
                        break;
                    default:
                        DomainError.Throw();
                        break;
                }
                if (larg[0] > 3)
                {
                    admin = true;
                }
            }

            using var cancellationSource = new CancellationTokenSource();
            var cancellationToken = cancellationSource.Token;
            // The cancel callback cancels the token that DosCmd polls, which ends its wait; the
            // using declaration disposes the source when CMD returns.
            apl.Wait(Who.Interp, Who.Any,
                si => "<[⎕CMD]",
                () => DosCmd(right.GetString(), type, admin, apl, cancellationToken),
                () => cancellationSource.Cancel()
            );
            return Aval.Const(MC.MCZERO);
        }

        /// <summary>
        ///     DosCmd - Execute a command in "cmd.exe".
        /// </summary>
        internal static bool DosCmd(string cmd, int type, bool admin, Apl apl, CancellationToken cancellationToken)
        {
            using var process1 = new Process();
            var processStartInfo = new ProcessStartInfo();
            process1.StartInfo = processStartInfo;

            // COMSPEC names the shell, with a fixed fallback per OS when it is unset; either way
            // its length must stay below CmdBufLen.
            var comspec = Environment.GetEnvironmentVariable("COMSPEC");

            if (comspec == null)
            {
                comspec = OperatingSystem.IsWindows() ? "C:\\COMMAND.COM" : "/bin/sh";
            }

            if (comspec.Length >= CmdBufLen)
            {
                LengthError.Throw();
            }

            // Elevation uses the 'runas' verb, which needs shell execute; otherwise the process is
            // started directly.
            if (admin)
            {
                processStartInfo.Verb = "runas";
                processStartInfo.UseShellExecute = true;
            }
            else
            {
                processStartInfo.UseShellExecute = false;
            }

            processStartInfo.FileName = comspec;

            if (!string.IsNullOrWhiteSpace(cmd))
            {
                // The limit counts the shell path, the four characters of ' /c ' and the command,
                // so a 27-character COMSPEC and a 100-character command need a CmdBufLen of at
                // least 131.
                if (comspec.Length + 4 + cmd.Length > CmdBufLen)
                {
                    LengthError.Throw();
                }

                // On Windows the command goes as one raw argument string. Elsewhere '-c' and the
                // command are added as separate list entries, so the command reaches the shell as
                // one argument.
                if (OperatingSystem.IsWindows()) processStartInfo.Arguments = " /c " + cmd;
                else { processStartInfo.ArgumentList.Add("-c"); processStartInfo.ArgumentList.Add(cmd); }
                if (type > 1)
                {
                    processStartInfo.CreateNoWindow = true;
                    processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }
            }
            else
            {
                // A blank command starts the shell on its own, and the hidden types become their
                // visible counterparts (2→0, 3→1) so its window shows; the wait choice is kept.
                if (type > 1)
                    type = type - 2;
            }

            apl.FlushAllBuffers();
            try
            {
                if (!process1.Start())
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new HostError("Process.Start", HostErrorNo.QCmdErr1, ex);
            }

            // Types 0 and 2 wait, checking the token every millisecond until the child exits or
            // stops responding. Cancelling returns false without ending the child, and disposing
            // process1 does not end it either.
            if (type == 0 || type == 2)
            {
                do
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }
                    Thread.Sleep(1);
                } while (!process1.HasExited && process1.Responding);
            }

            return true;
        }
    }
}
