/*
 * Serial-port write actions for ⎕SCOM, plus shared helpers. Each Write method checks a two-item
 * right argument of port name and data, converts the data, and finds the configured SerialPort in
 * apl.scomObject.DictSComInstances by its upper-cased, trimmed name. It then writes the data,
 * returns null, and rethrows any port exception as an AplError carrying the .NET message. A port
 * must therefore be configured before any write. HelpText serves help text from dictSComHelp, and
 * GetEncoding maps a name to a System.Text.Encoding.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Accepts only a nested (DT.Aval) rank-1 pair whose second item is a rank-1 Int vector, so
        /// a simple character argument falls to the default DomainError.
        /// </summary>
        private static Aval WriteBytes(Apl apl, Aval avRight)
        {
            var portName = string.Empty;
            byte[] bytesToWrite;

            switch (avRight.Type)
            {
                case DT.Aval:
                    if (avRight.Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2)
                        throw new LengthError($"⎕SCOM: Right argument: portName bytesToWrite(Int32[])");
                    portName = avRight.PickString(0);
                    if (avRight.Pick(1).Type != DT.Int)
                        throw new DomainError($"⎕SCOM: Right argument: bytesToWrite: Must be Int32[]");
                    if (avRight.Pick(1).Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument: bytesToWrite: Must be Int32[]");
                    // The buffer is sized from the second item's length, so an empty integer
                    // vector gives a zero-length write.
                    bytesToWrite = new byte[avRight.Pick(1).Shape[0]];
                    // Each element is range-checked before conversion, so Convert.ToByte cannot
                    // overflow. For example, (port, 65 256) fails with a DomainError on 256, and
                    // nothing is written.
                    for (var i = 0; i < avRight.Pick(1).Shape[0]; i++)
                    {
                        if (avRight.Pick(1).PickInt(i) < 0)
                            throw new DomainError($"⎕SCOM: Right argument: bytesToWrite: Elements must be non-negative");
                        if (avRight.Pick(1).PickInt(i) > 255)
                            throw new DomainError($"⎕SCOM: Right argument: bytesToWrite: Elements must be less than or equal to 255");
                        bytesToWrite[i] = Convert.ToByte(avRight.Pick(1).PickInt(i));
                    }
                    break;

                default:
                    throw new DomainError($"⎕SCOM: Right argument");
            }

            // The lookup sits outside the try, so an unconfigured port reaches the caller as a
            // DomainError and is not wrapped as an AplError.
            var sc = GetSerialPortFromPortName(apl, portName);
            try
            {
                // Writes the whole buffer from offset 0. A failure such as a port that is not open
                // comes back as an AplError.
                sc.Write(bytesToWrite, 0, bytesToWrite.Length);
                return null;
            }
            catch (Exception e)
            {
                throw new AplError("⎕SCOM: WriteBytes failed: " + e.Message);
            }
        }

        /// <summary>
        /// Accepts a rank-1 two-item argument as either simple chars (DT.Char) or nested (DT.Aval),
        /// and both branches apply the same checks. Only a rank above 1 is rejected for the text
        /// item, so a scalar character is allowed.
        /// </summary>
        private static Aval WriteChars(Apl apl, Aval avRight)
        {
            var portName = string.Empty;
            var charsToWrite = new char[0];

            switch (avRight.Type)
            {
                case DT.Char:
                    if (avRight.Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2)
                        throw new LengthError($"⎕SCOM: Right argument: portName chars[]");
                    if (avRight.Pick(1).Rank > 1)
                        throw new RankError($"⎕SCOM: Right argument: 2nd element: chars[]");
                    portName = avRight.PickString(0);
                    charsToWrite = avRight.PickString(1).ToCharArray();
                    break;

                case DT.Aval:
                    if (avRight.Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2)
                        throw new LengthError($"⎕SCOM: Right argument: portName chars[]");
                    if (avRight.Pick(1).Rank > 1)
                        throw new RankError($"⎕SCOM: Right argument: 2nd element: chars[]");
                    portName = avRight.PickString(0);
                    charsToWrite = avRight.PickString(1).ToCharArray();
                    break;

                default:
                    throw new DomainError($"⎕SCOM: Right argument");
            }

            var sc = GetSerialPortFromPortName(apl, portName);
            try
            {
                // SerialPort.Write(char[]) encodes the characters with the port's Encoding setting
                // before sending.
                sc.Write(charsToWrite, 0, charsToWrite.Length);
                return null;
            }
            catch (Exception e)
            {
                throw new AplError("⎕SCOM: WriteCharArray failed: " + e.Message);
            }
        }

        /// <summary>
        /// Takes the same argument forms as WriteChars but has no rank check on the text item.
        /// SerialPort.WriteLine appends the port's NewLine value after the text.
        /// </summary>
        private static Aval WriteLine(Apl apl, Aval avRight)
        {
            var portName = string.Empty;
            var stringToWrite = string.Empty;

            switch (avRight.Type)
            {
                case DT.Char:
                    if (avRight.Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2)
                        throw new LengthError($"⎕SCOM: Right argument: portName readToString");
                    portName = avRight.PickString(0);
                    stringToWrite = avRight.PickString(1);
                    break;

                case DT.Aval:
                    if (avRight.Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2)
                        throw new LengthError($"⎕SCOM: Right argument: portName stringToWrite");
                    portName = avRight.PickString(0);
                    stringToWrite = avRight.PickString(1);
                    break;

                default:
                    throw new DomainError($"⎕SCOM: Right argument");
            }

            var sp = GetSerialPortFromPortName(apl, portName);
            try
            {
                sp.WriteLine(stringToWrite);
                return null;
            }
            catch (Exception e)
            {
                throw new AplError("⎕SCOM: WriteLine failed: " + e.Message);
            }
        }

        /// <summary>
        /// Behaves like WriteLine, except that SerialPort.Write sends the text with no line
        /// terminator appended.
        /// </summary>
        private static Aval WriteString(Apl apl, Aval avRight)
        {
            var portName = string.Empty;
            var stringToWrite = string.Empty;

            switch (avRight.Type)
            {
                case DT.Char:
                    if (avRight.Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2)
                        throw new LengthError($"⎕SCOM: Right argument: portName readToString");
                    portName = avRight.PickString(0);
                    stringToWrite = avRight.PickString(1);
                    break;

                case DT.Aval:
                    if (avRight.Rank != 1)
                        throw new RankError($"⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2)
                        throw new LengthError($"⎕SCOM: Right argument: portName stringToWrite");
                    portName = avRight.PickString(0);
                    stringToWrite = avRight.PickString(1);
                    break;

                default:
                    throw new DomainError($"⎕SCOM: Right argument");
            }

            var sp = GetSerialPortFromPortName(apl, portName);
            try
            {
                sp.Write(stringToWrite);
                return null;
            }
            catch (Exception e)
            {
                throw new AplError("⎕SCOM: WriteString failed: " + e.Message);
            }
        }

        /// <summary>
        /// The name is upper-cased and trimmed before lookup. A blank name returns every entry as a
        /// "KEY: text" row of a character matrix, and a known name returns one "KEY: text" vector.
        /// Any other name is a DomainError.
        /// </summary>
        private static Aval HelpText(Apl apl, string actionName)
        {
            actionName = actionName.ToUpperInvariant().Trim();

            if (string.IsNullOrWhiteSpace(actionName))
            {
                var listOfActionHelp = dictSComHelp.Select(e => e.Key + ": " + e.Value).ToArray();
                return Aval.MakeCharMat(listOfActionHelp);
            }

            if (dictSComHelp.ContainsKey(actionName))
            {
                var helpDoc = actionName + ": " + dictSComHelp[actionName];
                return new Aval(helpDoc.ToCharArray()).DemoteCharToZc();
            }

            throw new DomainError($"⎕SCOM: No documentation available for unknown action " + actionName);
        }

        /// <summary>
        /// Only character types (Zc, Ucs, Char) are accepted. The text is upper-cased and trimmed,
        /// so " com3 " becomes "COM3".
        /// </summary>
        private static string GetPortName(Aval avRight)
        {
            var portName = string.Empty;

            switch (avRight.Type)
            {
                case DT.Zc:
                case DT.Ucs:
                case DT.Char:
                    portName = avRight.GetString().ToUpperInvariant().Trim();
                    break;

                default:
                    throw new DomainError($"⎕SCOM: Right Argument: Port Name Prefix");
            }
            return portName;
        }

        /// <summary>
        /// The flag lets callers receive null instead of a DomainError when the port is not
        /// configured.
        /// </summary>
        private static SerialPort GetSerialPortByPortName(Apl apl, Aval avRight, bool throwDomainErrorIfPortNotConfigured = true)
        {
            var portName = GetPortName(avRight);
            return GetSerialPortFromPortName(apl, portName, throwDomainErrorIfPortNotConfigured);
        }

        /// <summary>
        /// The name is normalised here as well because the Write methods pass raw PickString text
        /// and do not go through GetPortName.
        /// </summary>
        private static SerialPort GetSerialPortFromPortName(Apl apl, string portName, bool throwDomainErrorIfPortNotConfigured = true)
        {
            portName = portName.ToUpperInvariant().Trim(); // configured names are kept upper-cased and trimmed
            if (!apl.scomObject.DictSComInstances.ContainsKey(portName))
            {
                if (throwDomainErrorIfPortNotConfigured)
                    throw new DomainError($"⎕SCOM: Right Argument: Port " + portName + " not a configured port");
                return null;
            }

            // The port is returned as stored and is neither opened nor checked here, so a closed
            // port only shows up later as a failure inside a Write method.
            return apl.scomObject.DictSComInstances[portName].serialPort;
        }

        /// <summary>
        /// Matches five names, case-insensitively and after trimming, and each call builds a new
        /// encoder instance. For example, " utf8 " yields a UTF8Encoding from the default
        /// constructor, which emits no byte-order mark. Any other name is a DomainError that lists
        /// the options.
        /// </summary>
        private static System.Text.Encoding GetEncoding(string enName)
        {
            switch (enName.ToUpperInvariant().Trim())
            {
                case "ASCII": return new System.Text.ASCIIEncoding();
                case "UNICODE": return new System.Text.UnicodeEncoding();
                case "UTF32": return new System.Text.UTF32Encoding();
                case "UTF7": return new System.Text.UTF7Encoding();
                case "UTF8": return new System.Text.UTF8Encoding();
                default: throw new DomainError("⎕SCOM: Right Argument: Encoding: Options: ASCII, Unicode, UTF32, UTF7, UTF8");
            }
        }
    }
}
