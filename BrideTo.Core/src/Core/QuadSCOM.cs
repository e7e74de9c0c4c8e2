namespace BrideTo.Core
{
using BrideTo.Data;
using BrideTo.Files;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;

    /// <summary>Class implements the SCOM system function, eg. serial port communiction.</summary>
    internal partial class Quad
    {

        /// <summary>SCOM implements serial port object functions</summary>
        /// <param name="apl">Current apl obkect</param>
        /// <param name="avLeft">Left arguments</param>
        /// <param name="avRight">Right arguments</param>
        /// <returns>Result of operation</returns>
        [DevStatus(Q.SCOM, "CodeBy: Lee", "Done")]
        internal static Aval SCOM(Apl apl, Aval avLeft, Aval avRight)
        {
            string action = string.Empty;

            // Validate left argument action
            //
            if (avLeft == null) throw new ValenceError("⎕SCOM: Left argument: Action must be specified");
            // 1- and 2-byte chars may be a scalar or a vector of text, while a string must be a scalar.
            // Any other type is rejected before dispatch.
            switch (avLeft.Type)
            {
                case DT.Zc:
                case DT.Char:
                    if (avLeft.Rank > 1)
                        throw new RankError("⎕SCOM: Left argument: Action");
                    action = avLeft.GetString();
                    break;

                case DT.String:
                    if (avLeft.Rank != 0)
                        throw new RankError("⎕SCOM: Left argument: Action");
                    action = avLeft.GetString();
                    break;

                default:
                    throw new DomainError("⎕SCOM: Left argument: Action must text");
            }

            Aval result;

            // A bare "?" takes the action name for help from the right argument. A name fused to
            // the question mark, such as "?OPEN", is passed on without trimming or upper-casing.
            if (action == "?")
            {
                string functionName = string.Empty;
                switch (avRight.Type)
                {
                    case DT.Zc:
                    case DT.Char:
                        break;

                    case DT.String:
                        if (avRight.Rank != 0) throw new DomainError("'?'⎕SCOM: Right Argument");
                        break;

                    default:
                        throw new DomainError("'?'⎕SCOM: Right Argument: actionName or ''");
                }


                // The help topic is upper-cased and trimmed here so that it matches the upper-case
                // action names used in the switch below.
                functionName = avRight.GetString().ToUpperInvariant().Trim();
                result = HelpText(apl, functionName);
            }
            else if (action.Length > 0 && action.Substring(0, 1) == "?")
            {
                result = HelpText(apl, action.Substring(1));
            }
            else
            {
                // Action names are matched without regard to case or surrounding blanks. For
                // example, " readline " selects READLINE.
                switch (action.ToUpperInvariant().Trim())
                {
                    case "BREAKSTATE": result = BreakState(apl, avRight); break;
                    case "BYTESTOREAD": result = BytesToRead(apl, avRight); break;
                    case "BYTESTOWRITE": result = BytesToWrite(apl, avRight); break;
                    case "CDHOLDING": result = CDHolding(apl, avRight); break;
                    case "CLOSE": result = Close(apl, avRight); break;
                    case "CONFIGURATION": result = Configuration(apl, avRight); break;
                    case "CONFIGUREPORT": result = ConfigurePort(apl, avRight); break;
                    case "CONFIGUREDPORTS": result = ConfiguredPorts(apl, avRight); break;
                    case "CTSHOLDING": result = CTSHolding(apl, avRight); break;
                    case "DATARECEIVEDEVENT": result = DataReceivedEvent(apl, avRight); break;
                    case "DISCARDINBUFFER": result = DiscardInBuffer(apl, avRight); break;
                    case "DISCARDOUTBUFFER": result = DiscardOutBuffer(apl, avRight); break;
                    case "DSRHOLDING": result = DSRHolding(apl, avRight); break;
                    case "ERRORRECEIVEDEVENT": result = ErrorReceivedEvent(apl, avRight); break;
                    case "ISOPEN": result = IsOpen(apl, avRight); break;
                    case "OPEN": result = Open(apl, avRight); break;
                    case "PORTNAMES": result = PortNames(apl, avRight); break;
                    case "READBYTE": result = ReadByte(apl, avRight); break;
                    case "READBYTES": result = ReadBytes(apl, avRight); break;
                    case "READCHAR": result = ReadChar(apl, avRight); break;
                    case "READCHARS": result = ReadChars(apl, avRight); break;
                    case "READEXISTING": result = ReadExisting(apl, avRight); break;
                    case "READLINE": result = ReadLine(apl, avRight); break;
                    case "READTO": result = ReadTo(apl, avRight); break;
                    case "WRITEBYTES": result = WriteBytes(apl, avRight); break;
                    case "WRITECHARS": result = WriteChars(apl, avRight); break;
                    case "WRITELINE": result = WriteLine(apl, avRight); break;
                    case "WRITESTRING": result = WriteString(apl, avRight); break;
                    // PARITYREPLACE is named here but falls through to the unknown-action error,
                    // so scripts cannot reach it.
                    case "PARITYREPLACE":
                    default:
                        throw new DomainError("⎕SCOM: Left argument: Action " + action + " unknown");
                }
            }
            return result;
        }   //  SCOM

        // <summary>BreakState gets or sets the break signal state</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval BreakState(Apl apl, Aval avRight)
        {
            string portName = string.Empty;
            bool setStateValue = false;
            bool setState = false;

            // A plain text argument only queries the state. A two-element nested vector of
            // portName and bool queries the state and also sets it.
            switch (avRight.Type)
            {
                case DT.Zc:
                case DT.String:
                case DT.Char:
                    portName = avRight.GetString();
                    setState = false;
                    break;

                // Right Argument: portName (string) bool
                // If right argument bool present then set break on/off
                // before returning break state
                case DT.Aval:
                    if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2) throw new LengthError("⎕SCOM: Right argument");
                    switch (avRight.Pick(0).Type)
                    {
                        case DT.Zc:
                        case DT.String:
                        case DT.Char:
                            portName = avRight.Pick(0).GetString();
                            break;

                        default:
                            throw new DomainError("⎕SCOM: Right argument: 1st Element: portName");
                    }
                    setStateValue = avRight.PickBool(1);
                    setState = true;
                    break;

                default:
                    throw new DomainError("⎕SCOM: Right argument");
            }
            // The port is looked up with the portName text exactly as given. Unlike ConfigurePort,
            // this path does not upper-case or trim it.
            var serialPortInstance = GetSerialPortFromPortName(apl, portName, true);
            // The state is read before any set, so a call that sets the break always returns the
            // value it had beforehand. For example, if break was off and 1 is passed, the result
            // is 0.
            bool currentBreakState = serialPortInstance.BreakState;
            if (setState) 
            {
                try
                { 
                    serialPortInstance.BreakState = setStateValue; 
                }
                catch (System.Exception e) 
                { 
                    throw new AplError("⎕SCOM: BreakState failed: " + e.Message); 
                } 
            }
            return Aval.Const(currentBreakState);
        }   //  BreakState

        // <summary>BytesToRead give the number of bytes in the receive buffer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval BytesToRead(Apl apl, Aval avRight) 
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            int count;
            try
            {
                count = serialPortInstance.BytesToRead;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: BytesToRead failed: " + e.Message);
            }
            return new Aval(count);
        }   //  BytesToRead

        // <summary>BytesToWrite gets the number of bytes in the transmit buffer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval BytesToWrite(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            int count;
            try
            {
                count = serialPortInstance.BytesToWrite;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: BytesToWrite failed: " + e.Message);
            }
            return new Aval(count);
        }   //  BytesToWrite

        // <summary>CDHolding get the state of the Carrier Detection line for the port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval CDHolding(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            bool state;
            try
            {
                state = serialPortInstance.CDHolding;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: CDHolding failed: " + e.Message);
            }
            return Aval.Const(state);
        }   //  CDHolding

        // <summary>Close closes the port connection and sets IsOpen to false</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval Close(Apl apl, Aval avRight)
        {   
            // The lookup is not required to succeed here. Closing a name that was never configured
            // returns an empty result instead of raising an error.
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, false);
            if (serialPortInstance == null) return null;
            try
            {
                serialPortInstance.Close();
                return null;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: Close failed for serial port: " + serialPortInstance.PortName + ": " + e.Message);
            }
        }   //  Close

        // <summary>Configuration gets the configuration of the port as text</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval Configuration(Apl apl, Aval avRight)
        {
            // Reading any of these properties can throw, and such a failure becomes an AplError
            // that names the port.
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);

            // Get serial port configuration details
            //
            try
            {
                List<string> config = new List<string>();
                config.Add("Port Name: " + serialPortInstance.PortName);
                config.Add($"BaudRate: {serialPortInstance.BaudRate}");
                config.Add($"Parity: {serialPortInstance.Parity}");
                config.Add($"DataBits: {serialPortInstance.DataBits}");
                config.Add($"StopBits: {serialPortInstance.StopBits}");
                config.Add($"Handshake: {serialPortInstance.Handshake}");
                config.Add($"ReadTimeout: {serialPortInstance.ReadTimeout}");
                config.Add($"WriteTimeout: {serialPortInstance.WriteTimeout}");
                config.Add($"ReadBufferSize: {serialPortInstance.ReadBufferSize}");
                config.Add($"WriteBufferSize: {serialPortInstance.WriteBufferSize}");
                config.Add($"DiscardNull: {serialPortInstance.DiscardNull}");
                config.Add($"DtrEnable: {serialPortInstance.DtrEnable}");
                config.Add($"ReceivedBytesThreshold: {serialPortInstance.ReceivedBytesThreshold}");
                config.Add($"RtsEnable: {serialPortInstance.RtsEnable}");
                config.Add($"Encoding: {serialPortInstance.Encoding}");
                config.Add("NewLine: " + serialPortInstance.NewLine);
                // One row is made per setting. The 16 rows follow the same order as the 16
                // elements that ConfigurePort takes.
                return Aval.MakeCharMat(config.ToArray(), true);
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: Configuration failed for serial port: " + serialPortInstance.PortName + ":" + e.Message);
            }
        }   //  Configuration

        // <summary>ConfiguredPorts gets a list of configured ports for the running instance</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument(s) passed into function</param>
        private static Aval ConfiguredPorts(Apl apl, Aval avRight)
        {
            // An empty or blank name lists every configured port. Otherwise the list keeps only
            // the keys that start with the given text, compared without regard to case.
            string portName = GetPortName(avRight);

            // The keys are the upper-cased, trimmed names stored by ConfigurePort, so the list
            // shows them in that form.
            List<string> configs = apl.scomObject.DictSComInstances.Keys.ToList();
            if (!string.IsNullOrWhiteSpace(portName))
                configs = configs.Where(e => e.StartsWith(portName, true, System.Globalization.CultureInfo.InvariantCulture)).ToList();
            // A nested result of one text vector per port is built first. IpDemote then reduces it
            // in place to the interpreter's simpler form.
            if (configs.Count == 0) return Aval.MakeEmpty([0], Aval.MakeChars("")); // an empty list holds its prototype, an empty name
            Aval avResult = new Aval(DT.Aval, new[] { configs.Count });
            for (int i = 0; i < configs.Count; i++)
            {
                avResult.UnPick(i, new Aval(configs[i].ToCharArray()));
            }
            avResult.IpDemote();
            return avResult;
        }   //  ConfiguredPorts

        // <summary>ConfigurePort sets up a port for serial communicaton</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ConfigurePort(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval)
            {
                throw new DomainError("⎕SCOM: Right argument");
            }

            // The argument must be a nested vector of exactly 16 items in a fixed order. Every
            // index picked below depends on that order.
            if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
            if (avRight.Shape[0] != 16) throw new LengthError("⎕SCOM: Right argument: Length must be 16: " +
                "PortName BaudRate Parity DataBits StopBits Handshake ReadTimeout WriteTimeout " +
                "ReadBufferSize WriteBufferSize DiscardNull DtrEnable ReceivedBytesThreshold RtsEnable Encoding NewLine");

            // Names are stored upper-cased and trimmed, so "com3 " and "COM3" configure the same
            // entry.
            string portName = avRight.PickString(0).ToUpperInvariant().Trim();
            int default_Baudrate = avRight.PickInt(1);
            if (!Enum.TryParse<Parity>(avRight.PickString(2), true, out Parity default_Parity))
                throw new DomainError("⎕SCOM: Right argument: Parity" + ": Options: Even, Mark, None, Odd, Space");
            int default_DataBits = avRight.PickInt(3);
            if (default_DataBits < 5 || default_DataBits > 8)
                throw new DomainError("⎕SCOM: Right argument: DataBits" + ": Range: [5,8]");
            if (!Enum.TryParse<StopBits>(avRight.PickString(4), true, out StopBits default_StopBits))
                throw new DomainError("⎕SCOM: Right argument: StopBits" + ": Options: One, OnePointFive, Two");
            if (!Enum.TryParse<Handshake>(avRight.PickString(5), true, out Handshake default_Handshake))
                throw new DomainError("⎕SCOM: Right argument: Handshake" + ": Options: None, RequestToSend, RequestToSendXOnXOff, XOnXOff");
            int default_ReadTimeout = avRight.PickInt(6);
            // ReadTimeout accepts 0 or more, or -1 for no timeout.
            if (default_ReadTimeout < 0 && default_ReadTimeout != -1)
                throw new DomainError("⎕SCOM: Right argument: ReadTimeout" + $": -1/None or Int32∊(0,{int.MaxValue - 1}]");
            int default_WriteTimeout = avRight.PickInt(7);
            // WriteTimeout differs from ReadTimeout here: 0 is rejected, so only values of 1 or
            // more, or -1, are allowed.
            if (default_WriteTimeout <= 0 && default_WriteTimeout != -1)
                throw new DomainError("⎕SCOM: Right argument: WriteTimeout" + $": -1/None or Int32∊(0,{int.MaxValue - 1}]");
            int default_ReadBufferSize = avRight.PickInt(8);
            // Buffer sizes must be positive and even. For example, 4096 passes, while 4095 and 0
            // are rejected.
            if (default_ReadBufferSize <= 0 || default_ReadBufferSize % 2 != 0)
                throw new DomainError("⎕SCOM: Right argument: ReadBufferSize" + $": Int32(Even)∊(0,{int.MaxValue - 1}]");
            int default_WriteBufferSize = avRight.PickInt(9);
            if (default_WriteBufferSize <= 0 || default_WriteBufferSize % 2 != 0)
                throw new DomainError("⎕SCOM: Right argument: WriteBufferSize" + $": Int32(Even)∊(0,{int.MaxValue - 1}]");
            bool default_DiscardNull = avRight.PickBool(10);
            bool default_DtrEnable = avRight.PickBool(11);
            // ReceivedBytesThreshold has no range check here. A bad value fails when the
            // SerialPort initializer runs, and the catch below reports it.
            int default_ReceivedBytesThreshold = avRight.PickInt(12);
            bool default_RtsEnable = avRight.PickBool(13);
            Encoding default_Encoding = GetEncoding(avRight.PickString(14));
            string default_NewLine = avRight.PickString(15);

            // Reconfiguring an existing name first detaches every handler that was registered for
            // it. This keeps the old SerialPort from raising events into APL after its entry is
            // replaced.
            if (apl.scomObject.DictSComInstances.ContainsKey(portName))
            {
                Scom.ScomInstance scomInstance = apl.scomObject.DictSComInstances[portName];

                // Each script handler was added with its own += on the port event, so one -= is
                // made per list entry to balance them.
                for (int i = scomInstance.DataReceivedEventHandlersList.Count - 1; i >= 0; i--)
                {
                    scomInstance.DataReceivedEventHandlersList[i] = string.Empty;
                    scomInstance.serialPort.DataReceived -= new SerialDataReceivedEventHandler(apl.scomObject.SerialPort_DataReceived);
                }
                scomInstance.DataReceivedEventHandlersList.Clear();

                for (int i = scomInstance.ErrorReceivedEventHandlersList.Count - 1; i >= 0; i--)
                {
                    scomInstance.ErrorReceivedEventHandlersList[i] = string.Empty;
                    scomInstance.serialPort.ErrorReceived -= new SerialErrorReceivedEventHandler(apl.scomObject.SerialPort_ErrorReceived);
                }
                scomInstance.ErrorReceivedEventHandlersList.Clear();

                // The old entry is removed before the new port is built. If construction below
                // then fails, the name is left unconfigured.
                scomInstance.serialPort.Dispose();
                apl.scomObject.DictSComInstances.Remove(portName);
            }

            try
            {
                // Validation of each property happens in its setter. The first value that is
                // rejected aborts the whole configuration.
                var serialPort = new SerialPort
                {
                    PortName = avRight.PickString(0).Trim(), // the device as named: on Linux a path, where case counts
                    BaudRate = default_Baudrate,
                    Parity = default_Parity,
                    DataBits = default_DataBits,
                    StopBits = default_StopBits,
                    Handshake = default_Handshake,
                    ReadTimeout = default_ReadTimeout,
                    WriteTimeout = default_WriteTimeout,
                    ReadBufferSize = default_ReadBufferSize,
                    WriteBufferSize = default_WriteBufferSize,
                    DiscardNull = default_DiscardNull,
                    DtrEnable = default_DtrEnable,
                    ReceivedBytesThreshold = default_ReceivedBytesThreshold,
                    RtsEnable = default_RtsEnable,
                    Encoding = default_Encoding,
                    NewLine = default_NewLine
                };

                // A new instance starts with empty handler lists and an unopened port. Scripts
                // must call OPEN before they can do any I/O.
                Scom.ScomInstance scomInstance = new Core.Scom.ScomInstance { serialPort = serialPort };
                apl.scomObject.DictSComInstances.Add(portName, scomInstance);
                return null;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: ConfigurePort failed: " + e.Message);
            }
        }   //  ConfigurePort

        // <summary>CTSHolding get the state of the Clear To Send line for the port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval CTSHolding(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            bool state;
            try
            {
                state = serialPortInstance.CtsHolding;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: CTSHolding failed: " + e.Message);
            }
            return Aval.Const(state);
        }   //  CTSHolding

        // <summary>DataReceivedEvent add/remove an APL event handler to/from a DataReceived event</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval DataReceivedEvent(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError("⎕SCOM: Right argument");
            if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
            if (avRight.Shape[0] != 3) throw new LengthError("⎕SCOM: Right argument");

            // The name is matched as ConfigurePort stores it, upper-cased and trimmed, both for the
            // lookup and for the dictionary indexer below.
            string portName = avRight.Pick(0).GetString().ToUpperInvariant().Trim();
            var serialPortInstance = GetSerialPortFromPortName(apl, portName, true);

            string aplEHFnName = avRight.Pick(1).GetString().Trim();
            bool add_or_remove = avRight.PickBool(2);
            // The function name is checked only after the port lookup, so an unknown port is
            // reported first.
            if (string.IsNullOrWhiteSpace(aplEHFnName)) throw new LengthError("⎕SCOM: Right argument: 2nd element: APL event handler function name");

            Scom.ScomInstance scomInstance = apl.scomObject.DictSComInstances[portName];

            try
            {
                // A true third element adds a handler and a false one removes it. Adding the same
                // name twice subscribes the shared dispatcher twice.
                if (add_or_remove)
                {
                    // Every script handler shares one .NET delegate. The name list records which
                    // APL functions the dispatcher should call.
                    serialPortInstance.DataReceived += new SerialDataReceivedEventHandler(apl.scomObject.SerialPort_DataReceived);
                    scomInstance.DataReceivedEventHandlersList.Add(aplEHFnName);
                }
                else
                {
                    // Removal drops the last list entry equal to the given name. If nothing
                    // matches, FindLastIndex returns -1, RemoveAt throws, and the catch turns that
                    // into an AplError before the -= below runs.
                    scomInstance.DataReceivedEventHandlersList.RemoveAt(scomInstance.DataReceivedEventHandlersList.FindLastIndex(x => x == aplEHFnName));
                    serialPortInstance.DataReceived -= new SerialDataReceivedEventHandler(apl.scomObject.SerialPort_DataReceived);
                }
                return null;
            }
            catch (System.Exception e) 
            { 
                throw new AplError("⎕SCOM: DataReceivedEvent failed: " + e.Message); 
            }
        }   //  DataReceivedEvent

        // <summary>DiscardInBuffer discards data from the serial driver's receive buffer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval DiscardInBuffer(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            try
            {
                serialPortInstance.DiscardInBuffer();
                return null;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: DiscardInBuffer failed: " + e.Message);
            }
        }   //  DiscardInBuffer

        // <summary>DiscardOutBuffer discards data from the serial driver's transmit buffer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval DiscardOutBuffer(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            try
            {
                serialPortInstance.DiscardOutBuffer();
                return null;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: DiscardOutBuffer failed: " + e.Message);
            }
        }   //  DiscardOutBuffer

        // <summary>DSRHolding get the state of the Data Set Ready line for the port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval DSRHolding(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            bool state;
            try
            {
                state = serialPortInstance.DsrHolding;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: DSRHolding failed: " + e.Message);
            }
            return Aval.Const(state);
        }   //  DSRHolding

        // <summary>ErrorReceivedEvent add/remove an APL event handler to/from an ErrorReceived event</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ErrorReceivedEvent(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError("⎕SCOM: Right argument");
            if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
            if (avRight.Shape[0] != 3) throw new LengthError("⎕SCOM: Right argument");

            string portName = avRight.Pick(0).GetString().ToUpperInvariant().Trim();
            var serialPortInstance = GetSerialPortFromPortName(apl, portName, true);

            string aplEHFnName = avRight.Pick(1).GetString().Trim();
            bool add_or_remove = avRight.PickBool(2);

            if (string.IsNullOrWhiteSpace(aplEHFnName)) throw new LengthError("⎕SCOM: Right argument: 2nd element: APL event handler function name");

            Scom.ScomInstance scomInstance = apl.scomObject.DictSComInstances[portName];

            try
            {
                // This follows the same add and remove rules as DataReceivedEvent, applied to the
                // ErrorReceived event and its own list.
                if (add_or_remove)
                {
                    serialPortInstance.ErrorReceived += new SerialErrorReceivedEventHandler(apl.scomObject.SerialPort_ErrorReceived);
                    scomInstance.ErrorReceivedEventHandlersList.Add(aplEHFnName);
                }
                else
                {
                    // A name that is not found gives an index of -1. The resulting exception is
                    // reported as an AplError, and the event keeps its subscription.
                    scomInstance.ErrorReceivedEventHandlersList.RemoveAt(scomInstance.ErrorReceivedEventHandlersList.FindLastIndex(x => x == aplEHFnName));
                    serialPortInstance.ErrorReceived -= new SerialErrorReceivedEventHandler(apl.scomObject.SerialPort_ErrorReceived);
                }
                return null;
            }
            catch (System.Exception e) 
            { 
                throw new AplError("⎕SCOM: ErrorReceivedEvent failed: " + e.Message); 
            }
        }   //  ErrorReceivedEvent

        // <summary>IsOpen returns true if port is open or false if port is closed</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval IsOpen(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            bool state;
            try
            {
                state = serialPortInstance.IsOpen;
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: IsOpen failed: " + e.Message);
            }
            return Aval.Const(state);
        }   //  IsOpen

        // <summary>Open opens a serial port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval Open(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            try
            {
                serialPortInstance.Open();
                return null;
            }
            catch (Exception e)
            {
                throw new AplError("⎕SCOM: Open failed: " + e.Message);
            }
        }   //  Open

        // <summary>PortNames gets an array of serial port names for the current computer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval PortNames(Apl apl, Aval avRight)
        {
            List<string> portNames = new List<string>();
            Aval avResult;

            try
            {
                // This lists the ports the operating system reports now, which may differ from the
                // ports configured with ConfigurePort.
                portNames = SerialPort.GetPortNames().ToList();
            }
            catch (Exception e)
            {
                throw new AplError("⎕SCOM: PortNames failed: " + e.Message);
            }

            // The same prefix filter as ConfiguredPorts is used, and it is case-insensitive.
            string portName = GetPortName(avRight);
            if (!string.IsNullOrWhiteSpace(portName))
                portNames = portNames.Where(e => e.StartsWith(portName, true, System.Globalization.CultureInfo.InvariantCulture)).ToList();

            if (portNames.Count == 0) return Aval.MakeEmpty([0], Aval.MakeChars("")); // an empty list holds its prototype, an empty name
            avResult = new Aval(DT.Aval, new[] { portNames.Count });
            for (int i = 0; i < portNames.Count; i++)
            {
                avResult.UnPick(i, new Aval(portNames[i].ToCharArray()));
            }
            avResult.IpDemote();
            return avResult;
        }   //  PortNames

        // <summary>ReadByte sysnchronously reads one byte from the serial port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ReadByte(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            int result;
            try
            {
                // ReadByte blocks until a byte arrives or ReadTimeout expires. A timeout surfaces
                // as an AplError.
                result = serialPortInstance.ReadByte();
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: ReadByte failed: " + e.Message);
            }
            return new Aval(result);
        }   //  ReadByte

        // <summary>ReadBytes sysnchronously reads a number of bytes from the serial port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ReadBytes(Apl apl, Aval avRight) 
        {
            if (avRight.Type != DT.Aval) throw new DomainError("⎕SCOM: Right argument");
            if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
            if (avRight.Shape[0] != 4) throw new LengthError("⎕SCOM: Right argument: Length must be 4: PortName Buffer(Int32[]) Offset(Int32) Count(Int32)");

            string portName = avRight.PickString(0).ToUpperInvariant().Trim();
            var serialPortInstance = GetSerialPortFromPortName(apl, portName, true);
            int[] bfrArrayAval;
            switch (avRight.Pick(1).Type)
            {
                // The buffer is a numeric vector whose current values are returned wherever no
                // bytes are read. This lets scripts reuse one buffer across calls.
                case DT.Int: bfrArrayAval = avRight.Pick(1).AsInt(); break;
                case DT.Bool: bfrArrayAval = avRight.Pick(1).AsInt(); break;
                default: throw new DomainError("⎕SCOM: Right argument: Buffer");
            }
            int bfrSize = bfrArrayAval.Count();
            int offset = avRight.PickInt(2);
            // The offset must index inside the buffer, so an empty buffer is always rejected.
            if (offset < 0 || offset > bfrSize - 1) throw new DomainError("⎕SCOM: Right argument: Offset must be in [0, BufferSize-1]");
            int count = avRight.PickInt(3);
            // The count may be 0, and offset plus count may not pass the end. For example, with a
            // buffer of 10 and an offset of 7, count can be at most 3.
            if (count < 0 || count > (bfrSize - offset)) throw new DomainError("⎕SCOM: Right argument: Count must be in [0, BufferSize-Offset]");

            try
            {
                // The scratch array is the same size as the buffer, so it is indexed with the same
                // offset. Read writes bytes starting at that offset.
                byte[] results = new byte[bfrArrayAval.Count()];
                int cnt = serialPortInstance.Read(results, offset, count);
                // Only the cnt bytes actually received are copied back, and Read may return fewer
                // than the count. The rest of the buffer keeps the values the caller passed in.
                for (int i = 0; i < cnt; ++i)
                {
                    bfrArrayAval[offset + i] = results[offset + i];
                }
                return new Aval(bfrArrayAval);
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: ReadBytes failed: " + e.Message);
            }
        }   //  ReadBytes

        // <summary>ReadChar synchronously reads one character from the serial port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ReadChar(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            try
            {
                int c = serialPortInstance.ReadChar();
                // ReadChar returns an int, which is narrowed to a char. The read follows the
                // port's configured Encoding.
                return new Aval((char)c);
            }
            catch (System.Exception e) 
            { 
                throw new AplError("⎕SCOM: ReadChar failed: " + e.Message); 
            }
        }   //  ReadChar

        /// <summary>ReadChars synchronously reads a number of characters from the serial port</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ReadChars(Apl apl, Aval avRight)
        {
            if (avRight.Type != DT.Aval) throw new DomainError("⎕SCOM: Right argument");
            if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
            if (avRight.Shape[0] != 4) throw new LengthError("⎕SCOM: Right argument: Length must be 4: PortName Buffer(char[]) Offset(Int32) Count(Int32)");

            string portName = avRight.PickString(0).ToUpperInvariant().Trim();
            var serialPortInstance = GetSerialPortFromPortName(apl, portName, true);
            // The buffer comes from text, and the received characters overwrite it in place from
            // the offset onward.
            char[] bfrArrayAval = avRight.Pick(1).GetString().ToCharArray();
            int bfrSize = bfrArrayAval.Count();
            int offset = avRight.PickInt(2);
            if (offset < 0 || offset > bfrSize - 1) throw new DomainError("⎕SCOM: Right argument: Offset must be in [0, BufferSize-1]");
            int count = avRight.PickInt(3);
            if (count < 0 || count > (bfrSize - offset)) throw new DomainError("⎕SCOM: Right argument: Count must be in [0, BufferSize-Offset]");

            try
            {
                // The number of characters actually read is not returned. Positions past what
                // arrived still hold the characters of the original buffer.
                int cnt = serialPortInstance.Read(bfrArrayAval, offset, count);
                return new Aval(bfrArrayAval);
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: ReadChars failed: " + e.Message);
            }
        }   //  ReadChars

        // <summary>ReadExisting reads all immediately available bytes in the port receive buffer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ReadExisting(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            string result;
            try
            {
                // ReadExisting does not block, so an empty string comes back when nothing is
                // waiting.
                result = serialPortInstance.ReadExisting();
                return new Aval(result);
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: ReadExisting failed: " + e.Message);
            }
        }   //  ReadExisting

        // <summary>ReadLine synchronously reads to the next NewLine character in the port receive buffer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ReadLine(Apl apl, Aval avRight)
        {
            var serialPortInstance = GetSerialPortByPortName(apl, avRight, true);
            string result;
            try
            {
                // ReadLine blocks until the configured NewLine is seen. The NewLine is not
                // included in the result.
                result = serialPortInstance.ReadLine();
                return new Aval(result);
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: ReadLine failed:\n" + e.Message);
            }
        }   //  ReadLine

        // <summary>ReadTo synchronously reads to a given string in the port receive buffer</summary>
        // <param name="apl">Apl Object</param>
        // <param name="avRight">Right argument passed into function</param>
        private static Aval ReadTo(Apl apl, Aval avRight)
        {
            string portName = string.Empty;
            string readToString = string.Empty;
            // A pair of strings or a nested pair is accepted. Both must
            // be vectors of length 2.
            switch (avRight.Type)
            {
                case DT.String:
                    if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2) throw new LengthError("⎕SCOM: Right argument: portName readToString");
                    portName = avRight.PickString(0);
                    readToString = avRight.PickString(1);
                    break;

                case DT.Aval:
                    if (avRight.Rank != 1) throw new RankError("⎕SCOM: Right argument");
                    if (avRight.Shape[0] != 2) throw new LengthError("⎕SCOM: Right argument: portName readToString");
                    portName = avRight.PickString(0);
                    readToString = avRight.PickString(1);
                    break;

                default:
                    throw new DomainError("⎕SCOM: Right argument");
            }
            var serialPortInstance = GetSerialPortFromPortName(apl, portName, true);
            try
            {
                // ReadTo blocks until readToString appears or ReadTimeout expires, and the
                // delimiter itself is dropped from the result.
                string results = serialPortInstance.ReadTo(readToString);
                return new Aval(results);
            }
            catch (System.Exception e)
            {
                throw new AplError("⎕SCOM: ReadTo failed: " + e.Message);
            }
        }   //  ReadTo
    }
}
