using BrideTo.Data;
using System.IO.Ports;

namespace BrideTo.Core.Scom {
   /// <summary>
   /// Per-port state, kept in ScomObject.DictSComInstances under the port's name; each list holds
   /// names of APL callbacks that are called in list order.
   /// </summary>
   public class ScomInstance {
      public SerialPort serialPort { get; set; }
      public List<string> DataReceivedEventHandlersList = new();
      public List<string> ErrorReceivedEventHandlersList = new();
   }

   public class ScomObject {
      internal Apl apl; // assigned by Prim.Scom ctor
      public Dictionary<string, ScomInstance> DictSComInstances { get; set; } = new();
      /// <summary>
      /// Runs on the serial port's event thread; each handler is awaited with Wait(), so a slow
      /// callback blocks the next one and later events for this port.
      /// </summary>
      public void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e) {
         // THis event has no other event parameters (like the string that arrived).
         // The name of the port is passed to each ⎕SCOM callback as its right argument.

         // Genaerally, this event is buggy and the C# doc says you shouldn't depend on it.

         if (sender is SerialPort serialPort) {
            string portName = serialPort.PortName.ToUpperInvariant(); // the key ConfigurePort stored
            // Events from a port whose name is not registered in the dictionary are ignored.
            if (DictSComInstances.ContainsKey(portName)) {
               ScomInstance scomInstance = DictSComInstances[portName];
               foreach (string handler in scomInstance.DataReceivedEventHandlersList) {
                  // Null or empty handler names are skipped, so a list entry can be cleared
                  // without removing it.
                  if (!string.IsNullOrEmpty(handler)) {
                     // Call the handler with {⍺} ::: null       <-- events have no left arg
                     //                       {⍵} ::: portname <-- event data is port name

                     apl.CallAsync(handler, null,
                        new Aval(portName.ToCharArray()).DemoteCharToZc(),
                        Who.Apx, (object si) => $">[⎕SCOM:{portName};DataReceived]").Wait();
                  }
               }
            }
         }
      }

      /// <summary>
      /// https://github.com/dotnet/runtime/issues/26415 surprised how buggy things are
      /// </summary>
      public void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e) {
         // Same dispatch as DataReceived, but over ErrorReceivedEventHandlersList; the error kind
         // in e is not passed on, only the port name.
         if (sender is SerialPort serialPort) {
            string portName = serialPort.PortName.ToUpperInvariant(); // the key ConfigurePort stored
            if (DictSComInstances.ContainsKey(portName)) {
               ScomInstance scomInstance = DictSComInstances[portName];
               foreach (string handler in scomInstance.ErrorReceivedEventHandlersList) {
                  if (!string.IsNullOrEmpty(handler)) {
                     // Call the handler with
                     // (p1) {⍺} ::: null       <-- no left arg
                     //       {⍵} ::: portname <-- the port name is the event data
                     apl.CallAsync(handler, null, new Aval(portName.ToCharArray()).DemoteCharToZc(),
                        Who.Apx, (object si) => $">[⎕SCOM:{portName};ErrorReceived]").Wait();
                  }
               }
            }
         }
      }
   }
}
