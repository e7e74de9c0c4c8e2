/*
 * Runs an HTTP(S) endpoint that takes XML action requests and carries each one out against an Apl
 * interpreter instance, returning the outcome as XML. HTLS_CreateHost checks a list of URLs and
 * builds a Kestrel host whose only handler is HTLS_ProcessRequestAsync. That handler deserializes
 * the body, rebuilds the request URL and hands both to HTLS_PerformAction. HTLS_PerformAction
 * checks the URL against HTLS_currentUrls under HTLS_lock, then dispatches on the action name;
 * some actions run in background tasks and reply at once. HTLS_Log and HTLS_RotateLogFile write a
 * CSV log at HTLS_logPath, one writer at a time through HTLS_logSemaphore.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrideTo.Data;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace BrideTo.Core;

internal partial class Quad
{
    // HTLS: Server

    /// <summary>
    /// Clears the current HTLS log file
    /// </summary>
    private static (bool, Aval) ClearLogAction()
    {
        // Returns (false, "⎕HTLS: Log cleared") on success, or (true, message) when logging is off
        // or deleting the file fails; no exception leaves this method.
        bool hasError = false;
        Aval aval;
        
        try
        {
            string logPath = GetLogPath();
            // A null or whitespace path means logging is disabled, and that is reported as an
            // error rather than as a successful clear.
            if (string.IsNullOrWhiteSpace(logPath))
            {
                hasError = true;
                aval = Aval.MakeChars("⎕HTLS: Logging is not enabled. Use LogFileOption to set a log file path.");
                return (hasError, aval);
            }

            // Clear the log file by deleting it (it will be recreated on next write)
            if (File.Exists(logPath))
            {
                // The file is deleted rather than truncated, so the next HTLS_Log call finds it
                // missing and starts a new file, writing the header first when
                // HTLS_logIncludeHeader is set. A file that is already absent still counts as
                // cleared.
                File.Delete(logPath);
            }

            aval = Aval.MakeChars("⎕HTLS: Log cleared");
            return (hasError, aval);
        }
        catch (Exception x)
        {
            // IO failures, such as the file being locked by another process, come back as error
            // text holding the exception message instead of being thrown.
            hasError = true;
            aval = Aval.MakeChars("⎕HTLS: ClearLog: " + x.Message);
            return (hasError, aval);
        }
    }


    /// <summary>
    /// Creates and configures the Kestrel web host (does not start it).
    /// </summary>
    private static ( Microsoft.AspNetCore.Hosting.IWebHost, bool, string) HTLS_CreateHost(List<string> urls, string certificatePath, string certificatePassword)
    {
        // Works in two phases: every URL is checked first and the method returns on the first bad
        // one, then the host is built from the stored results. An empty certificate path makes
        // HTTPS endpoints call UseHttps() with no arguments, so Kestrel's default certificate is
        // used.
        bool hasCustomCertificate = !string.IsNullOrEmpty(certificatePath);
        
        // Parse and validate all URLs, store endpoint configs for later use
        var endpointConfigs = new List<(Uri uri, IPAddress? ipAddress, bool isLocalhost, bool isWildcard, bool useHttps)>();
        
        // All or nothing: one bad URL returns (null, true, message) and no host is built. An empty
        // list passes the checks and reaches the build with no endpoints added here.
        foreach (string urlString in urls)
        {
            try
            {
                Uri uri = new Uri(urlString);
                string host = uri.Host;
                int port = uri.Port;
                string scheme = uri.Scheme;
                
                // Determine if HTTPS is needed based on scheme
                if (scheme != "http" && scheme != "https")
                {
                    bool isError = true;
                    string message = $"URL '{urlString}': scheme must be 'http' or 'https', not '{scheme}'";
                    return (null, isError, message);
                }

                // Validate port number
                if (port < 1 || port > 65535)
                {
                    bool isError = true;
                    string message = $"URL '{urlString}': Invalid port number '{port}'. Port must be between 1 and 65535";
                    return (null, isError, message);
                }
                
                // Validate host is not empty
                if (string.IsNullOrEmpty(host))
                {
                    return (null, true, $"URL '{urlString}': Host cannot be empty");
                }

                // useHttps decides both the certificate check below and whether UseHttps is
                // applied to the endpoint when the host is configured.
                bool useHttps = scheme.Equals("https", StringComparison.OrdinalIgnoreCase);
                
                // Validate certificate file exists if provided for HTTPS
                if (useHttps && hasCustomCertificate && !File.Exists(certificatePath))
                {
                    // The file is checked only when a custom path is given and the URL is https,
                    // so a list of http URLs succeeds even with a wrong path.
                    return (null, true, $"Certificate file not found: {certificatePath}");
                }
                
                // Determine binding configuration and store it
                IPAddress? ipAddress = null;
                bool isLocalhost = host == "localhost" || host == "127.0.0.1";
                bool isWildcard = host == "*" || host == "+";
                // TryParse runs only for hosts that are neither loopback nor wildcard, so
                // ipAddress stays null for those two kinds. A name such as "example.org" fails to
                // parse and is refused; no DNS lookup is made.
                if (!isLocalhost && !isWildcard && !IPAddress.TryParse(host, out ipAddress))
                {
                    bool isError = true;
                    string message = $"URL '{urlString}': Invalid host '{host}'. Must be 'localhost', '127.0.0.1', '*', '+', or a valid IP address";
                    return (null, isError, message);
                }
                
                // The tuple keeps what the Kestrel options callback needs, so the callback can
                // bind without parsing again.
                endpointConfigs.Add((uri, ipAddress, isLocalhost, isWildcard, useHttps));
            }
            catch (UriFormatException x)
            {
                // A string that is not an absolute URI, such as "just text", ends here with the
                // parser's message, and no later URL is examined.
                return (null, true, $"Invalid URL '{urlString}': {x.Message}");
            }
        }
        
        // Failures while building are turned into (null, true, message). The catch blocks go from
        // certificate and access errors, through a missing file, to a general fallback.
        try
        {
            // Configure the host using the stored endpoint configurations
            var hostBuilder = new Microsoft.AspNetCore.Hosting.WebHostBuilder()
                .UseKestrel(options =>
                {
                    // Configure each endpoint
                    foreach (var endpointConfig in endpointConfigs)
                    {
                        // Each field is copied into a local for this pass of the loop, so the
                        // lambdas below capture this endpoint's values.
                        int port = endpointConfig.uri.Port;
                        string host = endpointConfig.uri.Host;
                        IPAddress? ipAddress = endpointConfig.ipAddress;
                        bool isLocalhost = endpointConfig.isLocalhost;
                        bool isWildcard = endpointConfig.isWildcard;
                        bool useHttps = endpointConfig.useHttps;
                        
                        // configureEndpoint holds this endpoint's TLS setup. The non-HTTPS calls
                        // below pass it while useHttps is false, so there it adds no TLS. The
                        // HTTPS calls use inline lambdas that make the same certificate choice.
                        Action<Microsoft.AspNetCore.Server.Kestrel.Core.ListenOptions> configureEndpoint = listenOptions =>
                        {
                            // Configure HTTPS if needed
                            if (useHttps)
                            {
                                if (hasCustomCertificate)
                                {
                                    listenOptions.UseHttps(certificatePath, certificatePassword);
                                }
                                else
                                {
                                    listenOptions.UseHttps();
                                }
                            }
                        };

                        // Wildcard is tested first, then localhost, then an explicit address. An
                        // explicit address got a non-null ipAddress during the checks, which is
                        // why the null-forgiving operator is used below.
                        if (isWildcard)
                        {
                            // Wildcard binds to all interfaces
                            if (useHttps)
                                options.ListenAnyIP(port, listenOptions =>
                                {
                                    // With a custom path, the certificate is loaded from that file
                                    // using the given password; without one, Kestrel falls back to
                                    // its default certificate.
                                    if (hasCustomCertificate)
                                        listenOptions.UseHttps(certificatePath, certificatePassword);
                                    else
                                        listenOptions.UseHttps();
                                });
                            else
                                options.ListenAnyIP(port, configureEndpoint);
                        }
                        else if (isLocalhost)
                        {
                            // Localhost binding
                            if (useHttps)
                                options.ListenLocalhost(port, listenOptions =>
                                {
                                    if (hasCustomCertificate)
                                        listenOptions.UseHttps(certificatePath, certificatePassword);
                                    else
                                        listenOptions.UseHttps();
                                });
                            else
                                options.ListenLocalhost(port, configureEndpoint);
                        }
                        else
                        {
                            // Specific IP address
                            if (useHttps)
                                options.Listen(ipAddress!, port, listenOptions =>
                                {
                                    if (hasCustomCertificate)
                                        listenOptions.UseHttps(certificatePath, certificatePassword);
                                    else
                                        listenOptions.UseHttps();
                                });
                            else
                                options.Listen(ipAddress!, port, configureEndpoint);
                        }
                    }
                })
                .ConfigureLogging(logging =>
                {
                    // Suppress Microsoft.* namespace logs (ASP.NET Core runtime messages)
                    logging.AddFilter("Microsoft.", LogLevel.Warning);
                })
                .Configure(app =>
                {
                    // Terminal middleware: every request, whatever its path or method, reaches
                    // HTLS_ProcessRequestAsync, which does its own method and content-type
                    // filtering.
                    app.Run(async (context) =>
                    {
                        await HTLS_ProcessRequestAsync(context);
                    });
                });
            
            // Build the host (but don't start it)
            var host = hostBuilder.Build();
            // The host is returned built but not started, so the caller has to start it. A success
            // is signalled by false and an empty message.
            return (host, false, string.Empty);
        }
        catch (System.Security.Cryptography.CryptographicException x)
        {
            // Raised when a certificate cannot be loaded, for example because the password does
            // not match the certificate file.
            return (null, true, $"Certificate error: {x.Message}");
        }
        catch (UnauthorizedAccessException x)
        {
            // Reported as a permissions problem, with the exception message appended.
            return (null, true, $"Access denied. May need administrator privileges: {x.Message}");
        }
        catch (FileNotFoundException x)
        {
            // Builds a multi-line report: exception type, message, file name and one level of
            // inner exception. Any missing part is written as "Null/Empty" or "None".
            var errorDetails = new StringBuilder();
            errorDetails.AppendLine("File not found during host creation:");
            errorDetails.AppendLine($"Exception Type: {x.GetType().Name}");
            if (!string.IsNullOrEmpty(x.Message))
                errorDetails.AppendLine($"Message: {x.Message}");
            else
                errorDetails.AppendLine("Message: Null/Empty");
            if (!string.IsNullOrEmpty(x.FileName))
                errorDetails.AppendLine($"File Name: {x.FileName}");
            else
                errorDetails.AppendLine("File Name: Null/Empty");
            if (x.InnerException != null)
            {
                errorDetails.AppendLine($"Inner Exception: {x.InnerException.GetType().Name}");
                errorDetails.AppendLine($"Inner Message: {x.InnerException.Message}");
            }
            else
                errorDetails.AppendLine("Inner Exception: None");
            // TrimEnd removes the line break added by the last AppendLine.
            return (null, true, errorDetails.ToString().TrimEnd());
        }
        catch (Exception x)
        {
            var errorDetails = new StringBuilder();
            errorDetails.AppendLine("Failed to create host:");
            errorDetails.AppendLine($"Exception Type: {x.GetType().Name}");
            if (!string.IsNullOrEmpty(x.Message))
                errorDetails.AppendLine($"Message: {x.Message}");
            // Include inner exceptions for more context
            var innerEx = x.InnerException;
            int innerDepth = 1;
            // At most five inner exceptions are listed, numbered 1 to 5; deeper ones are left out.
            while (innerEx != null && innerDepth <= 5) // Limit depth to prevent infinite loops
            {
                errorDetails.AppendLine($"Inner Exception {innerDepth}: {innerEx.GetType().Name}");
                if (!string.IsNullOrEmpty(innerEx.Message))
                    errorDetails.AppendLine($"Inner Message {innerDepth}: {innerEx.Message}");
                innerEx = innerEx.InnerException;
                innerDepth++;
            }
            
            return (null, true, errorDetails.ToString().TrimEnd());
        }
    }

    /// <summary>
    /// Every outcome is written to the response: 200 with an XML body, 422 for other content types,
    /// 405 for other methods, or 500 when something throws.
    /// </summary>
    private static async Task HTLS_ProcessRequestAsync(Microsoft.AspNetCore.Http.HttpContext context)
    {
        var request = context.Request;
        var response = context.Response;
        
        // Get content type
                string contentType = request.ContentType ?? "unknown";

        try
        {
            // Only POST is served; any other method gets 405 with an empty body.
            if (request.Method == "POST")
            {
                // Handle XML
                if (contentType.Contains("application/xml"))
                {
                    // The content type is matched as a substring, so "application/xml;
                    // charset=utf-8" is accepted. The body is read whole as UTF-8.
                    using (var readStream = new StreamReader(request.Body, Encoding.UTF8))
                    {
                        string inputXml = await readStream.ReadToEndAsync();
                        // If deserialization fails, the exception goes to the catch below and the
                        // client gets 500.
                        var htlInputData = HtlInputData.DeSerializeFromXML(inputXml);

                        // Construct the full request URL for access control (matches the registered URL format)
                        string requestUrl = $"{request.Scheme}://{request.Host}{request.Path}";
                        // Normalize to ensure trailing slash for consistency
                        if (!requestUrl.EndsWith("/")) requestUrl += "/";

                        var htlOutputData = HTLS_PerformAction(HTLS_apl, htlInputData, requestUrl);
                        string outputString = HtlOutputData.SerializeToXML(htlOutputData);
                        var buffer = Encoding.UTF8.GetBytes(outputString);
                        response.ContentType = "application/xml";
                        // Status 200 is sent even when htlHasError is true: action errors travel
                        // inside the XML, not as HTTP status codes.
                        response.StatusCode = 200;
                        await response.Body.WriteAsync(buffer.AsMemory(0, buffer.Length));
                    }
                }
                else
                {
                    string responseString = "Unsupported content type: " + contentType;
                    var buffer = Encoding.UTF8.GetBytes(responseString);
                    response.ContentType = "text/plain";
                    // A request with no Content-Type header appears in this text as "unknown".
                    response.StatusCode = 422;
                    await response.Body.WriteAsync(buffer.AsMemory(0, buffer.Length));
                }
            }
            else
            {
                response.StatusCode = 405; // Method not allowed
            }
        }
        catch (Exception x)
        {
            // The log row carries no client id, so it is written as SERVER, and the client
            // receives 500 with no body.
            HTLS_Log("⎕HTLS: Error processing request: " + x.Message);
            response.StatusCode = 500; // Internal server error
        }
    }

    /// <summary>
    /// Always returns an HtlOutputData and never throws: errors become htlHasError with a message,
    /// and the outer catch handles anything left over.
    /// </summary>
    private static HtlOutputData HTLS_PerformAction(Apl apl, HtlInputData htlInputData, string requestUrl)
    {
        try
        {
            // Trims and upper-cases the name, so " setVar " becomes "SETVAR". A null htlAction
            // throws here and is answered by the outer catch.
            string action = htlInputData.htlAction.Trim().ToUpperInvariant();
            
            // Find the URL info with matching URL (thread-safe access)
            lock (HTLS_lock)
            {
                // An exact URL match is tried first, then HTLS_SameEndpoint, which compares only
                // port and scheme. The lock covers just this lookup and the access check; the
                // actions below run without it.
                var urlInfo = HTLS_currentUrls.FirstOrDefault(u => u.Url == requestUrl)
                    ?? HTLS_currentUrls.FirstOrDefault(u => HTLS_SameEndpoint(u.Url, requestUrl));
                // When no registered URL matches, no access check is made and the action goes
                // ahead.
                if (urlInfo != null)
                {
                    // Access control check:
                    // - If this is a private LOCAL server (ClientId != null), only the owning client can perform any action
                    // - If this is a public server or shared server (ClientId == null), only the server can perform any action (including ⎕htl.ServerOff and Stop)
                    if (!string.IsNullOrEmpty(urlInfo.ClientId))
                    {
                        // Private local server - check client ID for all actions
                        if (urlInfo.ClientId != htlInputData.htlClientId)
                        {
                            // Client ids are compared with an ordinal, case-sensitive string
                            // comparison. A request with no client id is refused by any server
                            // that has an owner.
                            HTLS_Log($"⎕HTLS: Access denied for URL {requestUrl}. Requesting client ID {htlInputData.htlClientId} does not match assigned client ID {urlInfo.ClientId}.", htlInputData.htlClientId);
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = $"⎕HTLS: Access denied. URL {requestUrl} is a private local server owned by another client.",
                                htlResult = null
                            };
                        }
                    }
                    else
                    {
                        // Public server or shared server - restrict Stop and ServerOff to server only (not clients)
                        // All other actions are allowed (subject to function/variable restrictions if any)
                        if (action == "STOP" || action == "SERVEROFF")
                        {
                            // On servers with no owner, only STOP and SERVEROFF are refused. The
                            // log row carries the requesting client id, so GETSERVERLOG shows it
                            // to that client.
                            HTLS_Log($"⎕HTLS: Access denied for URL {requestUrl}. Action {action} is not permitted on public servers by clients.", htlInputData.htlClientId);
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = $"⎕HTLS: Access denied. {action} is not permitted on public servers. Only private local servers can be stopped by clients.",
                                htlResult = null
                            };
                        }
                    }
                }
            }
            
            // Case labels are upper-case because action was upper-cased above.
            switch (action)
            {
                case "SERVEROFF":
                    {
                        // The shutdown runs in a task that nothing awaits, so the reply is sent
                        // straight away and any failure in the task appears only in the log.
                        HTLS_Log("⎕HTLS: Server initiating ServerOff action requested by client id: " + Quad.GetClientId());
                        // Run in background to avoid blocking the request while the Host is shutting down
                        Task.Run(async () => {
                            try
                            {
                                await HTL_ServerOff();
                            }
                            catch (Exception x)
                            {
                                HTLS_Log($"⎕HTLS: Fatal error in ServerOff background task: {x.Message}");
                            }
                        });

                        return new HtlOutputData
                        {
                            htlHasError = false,
                            htlErrMsg = string.Empty,
                            htlResult = Aval.MakeChars("⎕HTLS: Server listening stopped and server instance ended")
                        };
                    }

                case "STOP":
                    {
                        // Like SERVEROFF, the stop is started and not awaited, so errors in
                        // HTL_Stop reach only the log and the client is told the server has
                        // stopped.
                        Task.Run(
                        async () => {
                            try
                            {
                                await HTL_Stop();
                            }
                            catch (Exception x)
                            {
                                HTLS_Log($"⎕HTLS: Fatal error in Stop background task: {x.Message}");
                            }
                        });
                        
                        HTLS_Log("⎕HTLS: Server listening stopped by client id: " + Quad.GetClientId());
                        return new HtlOutputData
                        {
                            htlHasError = false,
                            htlErrMsg = string.Empty,
                            htlResult = Aval.MakeChars("⎕HTLS: Server listening stopped")
                        };
                    }

                case "CALL":
                case "SYSCALL":
                    {
                        try
                        {
                            // Execute function using Base Apl.CallRes
                            // Note: after these calls there is no access in HTLS back to the htlInputData.htlActionArgs array as it's been disposed of
                            string aplFnName = htlInputData.htlActionArgs.Pick(0).GetString();
                            // Element 0 is the function name. Element 1 goes in CallRes's third
                            // position and element 2 in its second; HTLS_ExecuteCallbackAsync
                            // fills those positions with rArg and lArg. A two-element argument
                            // therefore passes null in the second position.
                            Aval resultAval = apl.CallRes(aplFnName, htlInputData.htlActionArgs.Nelm >= 3 ? htlInputData.htlActionArgs.Pick(2) : null, htlInputData.htlActionArgs.Nelm >= 2 ? htlInputData.htlActionArgs.Pick(1) : null, Who.Htls, si => ">[⎕HTLS: " + action + ": " + aplFnName + ";executing]");

                            return new HtlOutputData
                            {
                                htlHasError = false,
                                htlErrMsg = string.Empty,
                                htlResult = resultAval
                            };
                        }
                        catch (Exception x)
                        {
                            // Interpreter errors and bad argument arrays, such as Pick on a
                            // missing element, come back as an error prefixed with the action
                            // name.
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = "⎕HTLS: " + action + ": " + x.Message,
                                htlResult = null
                            };
                        }
                    }
                    
                case "CALLASYNC":
                    {
                        try
                        {
                            // Input args: reqId; rUrl; cFn; sFn; rArg; lArg
                            Aval reqId = htlInputData.htlActionArgs.Pick(0);
                            // Elements 1 to 3 are required; with fewer than four elements a Pick
                            // throws into the catch before any task is started.
                            string rUrl = htlInputData.htlActionArgs.Pick(1).GetString();
                            string cFn = htlInputData.htlActionArgs.Pick(2).GetString();
                            string sFn = htlInputData.htlActionArgs.Pick(3).GetString();
                            // Five elements supply rArg only; six supply both rArg and lArg.
                            // Missing ones are passed as null.
                            Aval rArg = htlInputData.htlActionArgs.Nelm >= 5 ? htlInputData.htlActionArgs.Pick(4) : null;
                            Aval lArg = htlInputData.htlActionArgs.Nelm >= 6 ? htlInputData.htlActionArgs.Pick(5) : null;
                            
                            // Capture reqId, rUrl, and cFn as local variables for the async task
                            // These values are copied from htlActionArgs before the arguments are disposed
                            // The local copies persist independently and are safe to use in the async task
                            // because they are captured by the task closure, not referenced through htlActionArgs
                            Task.Run(async () => await HTLS_ExecuteCallbackAsync(apl, reqId, rUrl, cFn, sFn, lArg, rArg));

                            // The reply is sent before sFn runs; its result reaches the client
                            // later through a callback to rUrl. For reqId "7" and sFn "Calc" the
                            // text is "CallAsync reqId: 7 accepted for: Calc".
                            return new HtlOutputData
                            {
                                htlHasError = false,
                                htlErrMsg = string.Empty,
                                htlResult = Aval.MakeChars("CallAsync reqId: " + reqId.GetString() + " accepted for: " + sFn)
                            };
                        }
                        catch (Exception x)
                        {
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = "⎕HTLS: " + action + ": " + x.Message,
                                htlResult = null
                            };
                        }
                    }
                    
                case "EXEC":
                case "SYSCOMMAND":
                    {
                        // Only element 0 is read, as the text to execute. Each request gets a new
                        // Guid for the ExecRes call.
                        try
                        {
                            // Input args: str; bool
                            string execute = htlInputData.htlActionArgs.Pick(0).GetString();

                            // Execute the command
                            var result = apl.ExecRes(execute, Who.Htls, Guid.NewGuid(), ExStepFlags.None, si => ">[⎕HTLS: " + action + ";executing]");

                            return new HtlOutputData
                            {
                                htlHasError = false,
                                htlErrMsg = string.Empty,
                                htlResult = result
                            };
                        }
                        catch (Exception x)
                        {
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = "⎕HTLS: " + action + ": " + x.Message,
                                htlResult = null
                            };
                        }
                    }

                case "GETVARIABLE":
                case "GETVAR":
                case "GETSYSVARIABLE":
                case "GETSYSVAR":
                    {
                        try
                        {
                            string varStr = htlInputData.htlActionArgs.Pick(0).GetString();
                            // All four action names take the same GetVar path; nothing here tells
                            // plain variables from system ones.
                            Aval varAval = apl.GetVar(varStr, Who.Htls);

                            return new HtlOutputData
                            {
                                htlHasError = false,
                                htlErrMsg = string.Empty,
                                htlResult = varAval
                            };
                        }
                        catch (Exception x)
                        {
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = "⎕HTLS: " + action + ": " + x.Message,
                                htlResult = null
                            };
                        }
                    }
                    
                case "LOADWS":
                    {
                        // Builtin LoadWs uses ⎕Load and if we call CallRes we can avoid some unwanted re-formatting
                        try
                        {
                            Aval wsPath = htlInputData.htlActionArgs.Pick(0);
                            // The path is the only argument passed to ⎕Load, and it also appears
                            // in the status text.
                            Aval resultAval = apl.CallRes("⎕Load", wsPath, null, Who.Htls, si => ">[⎕HTLS: " + action + ": " + wsPath + ";executing]");

                            return new HtlOutputData
                            {
                                htlHasError = false,
                                htlErrMsg = string.Empty,
                                htlResult = resultAval
                            };
                        }
                        catch (Exception x)
                        {
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = "⎕HTLS: " + action + ": " + x.Message,
                                htlResult = null
                            };
                        }

                    }
                    
                case "SETVARIABLE":
                case "SETVAR":
                case "SETSYSVARIABLE":
                case "SETSYSVAR":
                    {
                        try
                        {
                            // Input args: name; value
                            string varName = htlInputData.htlActionArgs.Pick(0).GetString();
                            Aval varValue = htlInputData.htlActionArgs.Pick(1);
                            // After a successful PutVar the reply has no error and a null result.
                            apl.PutVar(varName, varValue, Who.Htls);

                            return new HtlOutputData
                            {
                                htlHasError = false,
                                htlErrMsg = string.Empty,
                                htlResult = null
                            };
                        }
                        catch (Exception x)
                        {
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = "⎕HTLS: " + action + ": " + x.Message,
                                htlResult = null
                            };
                        }
                    }
                    
                case "SETVISIBLE":
                    {
                        // GetInt is called on the whole argument array: 1 shows the session, while
                        // 0 or any other value hides it.
                        if (1 == htlInputData.htlActionArgs.GetInt())
                            apl.SessionVisibility.ShowSession();
                        else
                            apl.SessionVisibility.HideSession();

                        return new HtlOutputData
                        {
                            htlHasError = false,
                            htlErrMsg = string.Empty,
                            htlResult = null
                        };
                    }

                case "GETVISIBLE":
                    {
                        // Session visibility is returned as the number 1 or 0.
                        return new HtlOutputData
                        {
                            htlHasError = false,
                            htlErrMsg = string.Empty,
                            htlResult = new Aval(apl.SessionVisibility.IsSessionVisible ? 1 : 0)
                        };
                    }

                case "PAUSE":
                    {
                        // run in background to avoid blocking the request until resumed
                        Task.Run(async () => {
                            try
                            {
                                await apl.HTL_Pause();
                            }
                            catch (Exception x)
                            {
                                HTLS_Log($"⎕HTLS: Fatal error in Pause background task: {x.Message}");
                            }
                        });

                        // "Accepted" only means the pause was started; HTL_Pause runs in the
                        // background and any failure reaches only the log.
                        return new HtlOutputData
                        {
                            htlHasError = false,
                            htlErrMsg = string.Empty,
                            htlResult = Aval.MakeChars("⎕HTLS: Pause request accepted")
                        };
                    }
                    
                case "RESUME":
                    {
                        // handle resume in background
                        Task.Run(async () => {
                            try
                            {
                                await apl.HTL_Resume();
                            }
                            catch (Exception x)
                            {  
                                HTLS_Log($"⎕HTLS: Fatal error in Resume background task: {x.Message}"); 
                            }
                        });

                        // Handled like PAUSE: the reply comes at once and errors from HTL_Resume
                        // go only to the log.
                        return new HtlOutputData
                        {
                            htlHasError = false,
                            htlErrMsg = string.Empty,
                            htlResult = Aval.MakeChars("⎕HTLS: Resume request accepted")
                        };
                    }
                    
                case "GETSERVERLOG":
                    {
                        try
                        {
                            // The whole log file is read on each request. A disabled log or a
                            // missing file gives an informational result, not an error.
                            String logPath = GetLogPath();
                            if (String.IsNullOrWhiteSpace(logPath))
                            {
                                return new HtlOutputData
                                {
                                    htlHasError = false,
                                    htlErrMsg = string.Empty,
                                    htlResult = Aval.MakeChars("Logging is not enabled on the server")
                                };
                            }

                            if (!File.Exists(logPath))
                            {
                                return new HtlOutputData
                                {
                                    htlHasError = false,
                                    htlErrMsg = string.Empty,
                                    htlResult = Aval.MakeChars("No log file exists")
                                };
                            }

                            var lines = File.ReadAllLines(logPath);
                            // Filter lines to only include messages from this client (or SERVER messages/header)
                            string clientId = htlInputData.htlClientId ?? string.Empty;
                            // Rows are timestamp,threadId,clientId,message, so ",id," finds this
                            // client's rows. SERVER rows and the header line are kept too. A
                            // message whose text contains ",id," also matches.
                            var filteredLines = lines.Where(line => 
                                line.Contains($",{clientId},") || 
                                line.Contains(",SERVER,") || 
                                line.StartsWith("timestamp,threadId,clientId,message")).ToArray();

                            // One line or fewer, for example only the header, is reported as
                            // having no entries for this client.
                            if (filteredLines.Count() <= 1)
                            {
                                return new HtlOutputData
                                {
                                    htlHasError = false,
                                    htlErrMsg = string.Empty,
                                    htlResult = Aval.MakeChars("No log entries for this client")
                                };
                            }

                            // Each line kept becomes one row of a character matrix.
                            return new HtlOutputData
                            {
                                htlHasError = false,
                                htlErrMsg = string.Empty,
                                htlResult = Aval.MakeCharMat(filteredLines)
                            };
                        }
                        catch (Exception x)
                        {
                            return new HtlOutputData
                            {
                                htlHasError = true,
                                htlErrMsg = "GetServerLog: " + x.Message,
                                htlResult = null
                            };
                        }
                    }
                default:
                    // Names that match no case are refused, and the client's original, untrimmed
                    // action text is echoed.
                    return new HtlOutputData
                    {
                        htlHasError = true,
                        htlErrMsg = "Unknown action '" + htlInputData.htlAction + "'",
                        htlResult = null
                    };
            }
        }
        catch (Exception x)
        {
            // Catches whatever the per-action handlers do not, such as a failed lookup or a null
            // action. When the interpreter has recorded an abend with a message, that "Abend:
            // message" pair replaces the exception text.
            var message = x.Message;
            if (apl.Abend != E.NOERROR && !string.IsNullOrEmpty(apl.AbendMessage))
                message = $"{apl.Abend}: {apl.AbendMessage}";
            HTLS_Log("⎕HTLS: Unexpected exception attempting client-requested action");
            return new HtlOutputData
            {
                htlHasError = true,
                htlErrMsg = "⎕HTLS: " + message,
                htlResult = null
            };
        }
    }
    
    private static bool HTLS_SameEndpoint(string registeredUrl, string requestUrl)
    {
        return Uri.TryCreate(registeredUrl, UriKind.Absolute, out Uri? registered)
            && Uri.TryCreate(requestUrl, UriKind.Absolute, out Uri? requested)
            && registered.Port == requested.Port
            && string.Equals(registered.Scheme, requested.Scheme, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Runs on the thread pool from CALLASYNC in two stages: run sFn locally, then call cFn on the
    /// client at rUrl. Exceptions from either stage are caught, so none leave this method.
    /// </summary>
    private static async Task HTLS_ExecuteCallbackAsync(Apl apl, Aval reqId, string rUrl, string cFn, string sFn, Aval lArg, Aval rArg)
    {
        string errMsg = string.Empty;
        Aval? result = null;
        try
        {
            // lArg goes in the second position and rArg in the third, the order CALL also uses.
            result = apl.CallRes(sFn, lArg, rArg, Who.Htls, si => ">[⎕HTLS: CALLASYNC: " + sFn + ";executing]");
            errMsg = string.Empty;
        }
        catch (Exception x)
        {
            errMsg = x.Message;
        }
        try
        {
            // A null result takes the error path and sends (true, errMsg, reqId). That includes a
            // call that returned null without throwing, which sends an empty message.
            if (result == null)
            {
                // Put error message in errorMsg of htleCallRes structure - this will flow back as a non-zero '⎕htl.ErrorCode'
                Aval avalClientResponse = HTLC(apl, new Aval(rUrl), new Aval(new Aval("Call"), new Aval(cFn), new Aval(new Aval(true), Aval.MakeChars(errMsg), reqId)));
                // ignore the return code processing of '⎕htl.ErrorCode' of cFn on the clien
            }
            else
            {
                // On success the payload is (false, empty message, (reqId, result)), so the client
                // can pair the result with its request.
                Aval avalClientResponse = HTLC(apl, new Aval(rUrl), new Aval(new Aval("Call"), new Aval(cFn), new Aval(new Aval(false), Aval.MakeChars(errMsg), new Aval(reqId, result))));
                // ignore the return code processing of '⎕htl.ErrorCode' of cFn on the client
            }
        }
        catch (Exception Exc)
        {
            // Catch in case the call back function errors (cFn was already executed)
        }
    }
    
    /// <summary>
    /// Gets the log file path from the static field.
    /// </summary>
    private static string? GetLogPath()
    {
        // A null or whitespace value turns logging off for ClearLogAction, GETSERVERLOG and
        // HTLS_Log alike.
        return HTLS_logPath;
    }
    
    /// <summary>
    /// Writes a message to the HTLS log file if logging is enabled.
    /// </summary>
    private static async Task HTLS_Log(string message, string? clientId = "")
    {
        // Any failure, including in rotation or the directory check, is swallowed so that logging
        // can never fail a request.
        try
        {
            string logPath = GetLogPath();
            // Returns before taking the semaphore, so disabled logging costs no wait.
            if (string.IsNullOrWhiteSpace(logPath)) return;

            // The wait happens before the inner try, so the Release in finally runs only after the
            // semaphore was really acquired.
            await HTLS_logSemaphore.WaitAsync();  // Async lock acquisition
            try
            {
                // Ensure the directory exists
                string? directory = Path.GetDirectoryName(logPath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    // Missing folders in the log path are created; a bare file name has no
                    // directory part and skips this step.
                    Directory.CreateDirectory(directory);
                }

                // Check if log rotation is needed
                if (HTLS_logMaxSize > 0 && File.Exists(logPath))
                {
                    var fileInfo = new FileInfo(logPath);
                    // The limit is set in megabytes; 10 gives 10,485,760 bytes. Rotation happens
                    // before writing, so the new entry starts the new file.
                    long maxSizeBytes = HTLS_logMaxSize * 1024L * 1024L; // Convert MB to bytes
                    if (fileInfo.Length >= maxSizeBytes)
                    {
                        await HTLS_RotateLogFile(logPath);
                    }
                }

                // Prepare CSV row fields (use correct argument order: threadId, clientId, message)
                string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // Rows record local time to the millisecond and the managed id of the thread that
                // writes them.
                int threadId = Thread.CurrentThread.ManagedThreadId;
                // A null or empty client id is written as SERVER, which GETSERVERLOG matches with
                // ",SERVER,".
                string clientIdPart = string.IsNullOrEmpty(clientId) ? "SERVER" : clientId;

                // Properly escape CSV fields (handle commas, quotes, newlines)
                string messageField = message;
                if (message.Contains(',') || message.Contains('"') || message.Contains('\n') || message.Contains('\r'))
                {
                    // CSV quoting: the message a,"b" is written as "a,""b""". The other fields are
                    // written as they are.
                    messageField = "\"" + message.Replace("\"", "\"\"") + "\"";
                }

                string logEntry = $"{timestamp},{threadId},{clientIdPart},{messageField}\n";

                // Write header if file is new and header is enabled
                bool fileExisted = File.Exists(logPath);
                // The header goes only into a new file, which includes the file made right after a
                // rotation has moved the old one away.
                if (!fileExisted && HTLS_logIncludeHeader)
                {
                    using (var fs = new System.IO.FileStream(logPath, FileMode.Create, FileAccess.Write, FileShare.Read, 4096, FileOptions.WriteThrough))
                    using (var writer = new System.IO.StreamWriter(fs, Encoding.UTF8))
                    {
                        await writer.WriteAsync("timestamp,threadId,clientId,message\n");
                        await writer.FlushAsync();
                    }
                }

                // Write the actual log entry with FileOptions.WriteThrough for immediate disk write
                using (var fs = new System.IO.FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.Read, 4096, FileOptions.WriteThrough))
                using (var writer = new System.IO.StreamWriter(fs, Encoding.UTF8))
                {
                    // The file is opened in append mode for each entry and closed again;
                    // WriteThrough asks the OS to write through its cache to disk.
                    await writer.WriteAsync(logEntry);
                    await writer.FlushAsync();
                }
            }
            finally
            {
                // Released in finally so that a failed write cannot leave later log calls waiting
                // forever.
                HTLS_logSemaphore.Release();
            }
        }
        catch
        {
            // Ignore logging errors to avoid breaking the server
        }
    }
    
    /// <summary>
    /// Rotates the log file when it exceeds the maximum size.
    /// </summary>
    private static async Task HTLS_RotateLogFile(string logPath)
    {
        try
        {
            string? directory = Path.GetDirectoryName(logPath);
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(logPath);
            string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            // For "logs/htls.log" the archive becomes "logs/htls_<yyyyMMdd>_<HHmmss>.csv"; the
            // extension is always .csv, whatever the original was.
            string archivePath = Path.Combine(directory!, fileNameWithoutExt + "_" + timestamp + ".csv");
            
            // Handle potential filename collision
            int sequence = 1;
            // A second rotation within the same second gets "_1", then "_2", and so on, until a
            // free name is found.
            while (File.Exists(archivePath))
            {
                archivePath = Path.Combine(directory!, $"{fileNameWithoutExt}_{timestamp}_{sequence}.csv");
                sequence++;
            }
            
            // After the move no file remains at logPath, so the caller's write creates a new one.
            File.Move(logPath, archivePath);
            
            // Cleanup old archives if needed
            if (HTLS_logMaxFiles > 0)
            {
                // Old archives are cleaned up only when HTLS_logMaxFiles is above zero; any
                // failure here or in the move is swallowed.
                await HTLS_CleanupOldArchives(directory!, fileNameWithoutExt);
            }
        }
        catch
        {
            // Ignore rotation errors to avoid breaking logging
        }
    }
}
