/*
 * )CHDIR - change working directory
 * 
 * If the folder doesn't exist, it is not created.  If the directory doesn't exist
 * an error reqsult (domain error) is returned and the function terminates.
 * 
 * )CHDIR
      IS /tmp
      
 * )CHDIR /tmp/foo
      WAS /tmp
      NOW /tmp/foo

 */

using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.ChDir, "CodeBy: Dana", "CodeBy: Robin", "Done")]
        void OnChDir()
        {
            // Passing the display constant with no drive only queries the current directory, so
            // prevDir is the directory before any change.
            string prevDir = Quad.CHDIR(Apl, null, Aval.Const(MC.MC0RHOC)).GetString();

            string dir = Args.ToString();
            if (dir.Length == 0)
            {
                Out($"IS {prevDir}");
                return;
            }

            Aval chdirDrive1 = null;
            Aval chdirDir1 = null;

            //
            // get preserve the drive/directory in case we need to rollback due to error later
            //
            if (prevDir.Length >= 2)
            {
                char driveChar = Apl.aplSysState.PathCase ? prevDir[0] : char.ToUpper(prevDir[0]);
                if (prevDir[1] == ':' && ('A' <= driveChar && driveChar <= 'Z' || ('a' <= driveChar && driveChar <= 'z')))
                {
                    // current working directory is "C:/" or "C:"
                    chdirDrive1 = new Aval(driveChar);
                }
                else if (driveChar == '\\' && prevDir[1] == '\\')
                {
                    // current working directory is "//blah/.."
                    chdirDrive1 = Aval.Const(MC.MC0RHOC);
                }
                // Keeps everything after the first three characters, e.g. "C:/work/ws" gives
                // "work/ws", so a failed change can be rolled back to the old drive plus path.
                // Off Windows there is no drive to take off.
                chdirDir1 = Aval.MakeChars(OperatingSystem.IsWindows() ? prevDir.Substring(3, prevDir.Length - 3) : prevDir, true);

            }

            Aval chdirDrive2 = null;

            // The drive is detected only for a target of at least two characters; shorter targets
            // are passed with no drive.
            if (dir.Length >= 2)
            {
                char driveChar = Apl.aplSysState.PathCase ? dir[0] : char.ToUpper(dir[0]);
                if (dir[1] == ':' && ('A' <= driveChar && driveChar <= 'Z' || ('a' <= driveChar && driveChar <= 'z')))
                {
                    // target directory is "C:/" or "C:"
                    chdirDrive2 = new Aval(driveChar);
                }
                else if (driveChar == '\\' && dir[1] == '\\')
                {
                    // target directory is "//blah/.."
                    chdirDrive2 = Aval.Const(MC.MC0RHOC);
                }

            }


            //
            // Attempt to change the directory to the path passed.
            //
            string currentDir = "";
            // If the change fails, the previous drive and directory are restored and queried again
            // before the error propagates, so the session never stays in a half-changed directory.
            try
            {
                currentDir = Quad.CHDIR(Apl, chdirDrive2, Aval.MakeChars(dir, true)).GetString();
            }
            catch
            {
                Quad.CHDIR(Apl, chdirDrive1, chdirDir1);
                Quad.CHDIR(Apl, null, Aval.Const(MC.MC0RHOC));
                throw;
            }

            //
            // get the new current directory
            //
            string currentDir2 = Quad.CHDIR(Apl, null, Aval.Const(MC.MC0RHOC)).GetString();
            // The directory reported by the change is compared with a fresh query; equal values
            // print IS, otherwise both are shown as WAS and NOW.
            if (currentDir == currentDir2)
            {
                Out($"IS {currentDir2}");
            }
            else
            {
                // A carriage return separates the two lines of output, as in the other WAS/NOW
                // commands.
                Out($"WAS {currentDir}\rNOW {currentDir2}");
            }
        }
    }
}
