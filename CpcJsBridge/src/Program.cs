/*
 * Reads a JSON number array from the first argument or one stdin line, passes it to SqRts on a
 * CpcJsClass instance, and prints one JSON object with Err, Message and Value for success, empty
 * input or any exception.
 */
using System;
using System.Text.Json;
using CpcJs;

namespace CpcJsBridge
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // Read input from command line or stdin
                string inputJson = args.Length > 0 ? args[0] : Console.ReadLine();

                // ReadLine returns null when stdin is closed, so null and blank input both get
                // this error reply.
                if (string.IsNullOrWhiteSpace(inputJson))
                {
                    Console.WriteLine(JsonSerializer.Serialize(new
                    {
                        Err = true,
                        Message = "No input provided",
                        Value = Array.Empty<double>()
                    }));
                    return;
                }

                // Deserialize input array
                double[] input = JsonSerializer.Deserialize<double[]>(inputJson);

                // Create instance and compute
                using var cpcJs = new CpcJsClass();
                // Null message or value are replaced below, so the output keeps its three fields.
                var (err, message, value) = cpcJs.SqRts(input);

                // Serialize and return result
                var result = new
                {
                    Err = err,
                    Message = message ?? string.Empty,
                    Value = value ?? Array.Empty<double>()
                };

                Console.WriteLine(JsonSerializer.Serialize(result));
            }
            catch (Exception ex)
            {
                // Malformed JSON also lands here, and the process still exits normally.
                Console.WriteLine(JsonSerializer.Serialize(new
                {
                    Err = true,
                    Message = ex.Message,
                    Value = Array.Empty<double>()
                }));
            }
        }
    }
}
