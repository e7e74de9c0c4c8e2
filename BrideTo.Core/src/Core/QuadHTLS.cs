/*
 * Implements the ⎕HTLS system function: it reads an action word from the right argument and drives
 * one process-wide web host. LISTEN builds a host through HTLS_CreateHost, stores it with a fresh
 * cancellation source and starts HTLS_Listener on a background task. PAUSE and RESUME work out a
 * new URL set and swap the running host for one bound to that set, reusing the certificate path
 * and password stored by LISTEN. The host, token source, listener task and both URL lists are
 * shared statics guarded by HTLS_lock. One list holds the URLs named by the latest LISTEN and the
 * other holds those currently bound. STOP and SERVEROFF tear the host down, and the log actions
 * read, clear or reconfigure the HTLS log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AlbeTix.Logger;
using BrideTo.Data;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Logging;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Most actions return character text. Shape errors in the argument and an unknown action
        /// raise APL errors. PAUSE, RESUME, URLINFO, STOP, SERVEROFF and GETLOG catch failures
        /// inside their main work and return the message as characters instead. Only LISTEN reads
        /// the left argument, and it uses it as the client id attached to each URL.
        /// </summary>
        [DevStatus(Q.HTLS, "CodeBy: Pat")]
        internal static Aval HTLS(Apl apl, Aval avLeft, Aval avRight)
        {
            // A string or simple scalar or character argument is converted whole, while a nested
            // vector contributes its first item, so both 'Listen' and ('Listen' url) yield the
            // action word. Any type not listed leaves action empty, and the empty-action check
            // below rejects it.
            string action = string.Empty;
            switch (avRight.Type)
            {
                case DT.String: action = avRight.StringValues[0]; break;
                case DT.Zc: case DT.Char: case DT.Ucs:
                case DT.Int:
                case DT.Double: action = avRight.GetString(); break;
                case DT.Aval:
                    // A nested argument must be a non-empty vector before Pick(0) can read its
                    // action word.
                    if (avRight.Rank != 1) throw new RankError();
                    if (avRight.Shape[0] == 0) throw new LengthError();
                    action = avRight.Pick(0).GetString(); break;
            }
            // Trimming and upper-casing make the match ignore case and padding, so ' listen '
            // selects LISTEN; an all-blank word becomes empty and is rejected on the next line.
            action = action.Trim().ToUpperInvariant();
            if (string.IsNullOrEmpty(action)) throw new DomainError("⎕HTLS: Action cannot be empty");

            // Every case below either assigns result before breaking or throws, so the final
            // return always has a value.
            Aval result;
            // HELP and ? are answered before the main switch, with the documentation text as a
            // character matrix.
            if (action == "HELP" || action == "?") return Aval.MakeCharMat(HTLS_Doc, true);
            switch (action)
            {
                case "LISTEN":// LISTEN - Start the HTTP server
                {
                    // With no left argument the client id stays empty.
                    string clientId = string.Empty;
                    if (avLeft != null) clientId = avLeft.GetString();

                    // Element 0 is the action word, so the counts include it: ('Listen' url) has 2
                    // elements and ('Listen' url certPath certPassword) has 4.
                    if (avRight.Rank != 1) throw new RankError();
                    int argCount = avRight.Shape[0];
                    if (argCount != 2 && argCount != 4) throw new LengthError("⎕HTLS: Listen requires either 2 arguments ('Listen' url) or 4 arguments ('Listen' url certPath certPassword)");
                    List<string> urls = new List<string>();
                    // The url element may itself be a nested vector of several URLs, and blank
                    // entries are skipped. For example, ('a' '' 'b') yields two URLs, while a
                    // single blank URL leaves the list empty and fails the check below.
                    Aval urlArg = avRight.Pick(1);
                    if (urlArg.Type == DT.Aval && urlArg.Rank == 1)
                    {
                        for (int i = 0; i < urlArg.Shape[0]; i++)
                        {
                            string url = urlArg.Pick(i).GetString();
                            if (string.IsNullOrEmpty(url)) continue;
                            urls.Add(url);
                        }
                    }
                    else
                    {
                        string url = urlArg.GetString();
                        if (!string.IsNullOrEmpty(url)) urls.Add(url);
                    }
                    if (urls.Count == 0) throw new DomainError("⎕HTLS: At least one URL must be provided");


                    // Validate and normalize all URLs
                    for (int i = 0; i < urls.Count; i++)
                    {
                        if (string.IsNullOrEmpty(urls[i])) throw new DomainError("⎕HTLS: URL cannot be empty");
                        if (urls[i][urls[i].Length - 1] != '/') urls[i] += "/";
                    }

                    // Only the first URL is recorded in the interpreter's system state, even when
                    // several are listened on.
                    apl.aplSysState.HtlListenUrl = urls[0];
                    // With four elements, a non-blank certificate path must exist on disk, and a
                    // blank path or password becomes null. With two elements, both are cleared.
                    // These shared values are reused when PAUSE or RESUME rebuild the host.
                    if (argCount == 4)
                    {
                        certificatePath = avRight.Pick(2).GetString();
                        if (string.IsNullOrEmpty(certificatePath)) certificatePath = null; else if (!File.Exists(certificatePath)) throw new DomainError("⎕HTLS: Listen: Cannot access certificate path: " + certificatePath);
                        certificatePassword = avRight.Pick(3).GetString();
                        if (string.IsNullOrEmpty(certificatePassword)) certificatePassword = null;
                    }
                    else
                    {
                        certificatePath = null;
                        certificatePassword = null;
                    }

                    (IWebHost host, bool isFaulted, string message) = HTLS_CreateHost(urls, certificatePath, certificatePassword);
                    // The new host is created before the old one is touched, so a creation failure
                    // raises DOMAIN ERROR while any running server keeps serving.
                    if (isFaulted) throw new DomainError("⎕HTLS: Listen: " + message);

                    // Collects multi-line error text; the catch blocks below start their own
                    // builder instead of appending to this one.
                    StringBuilder sb = new StringBuilder();

                    // Both catch blocks rewrap every exception, including the DOMAIN ERROR raised
                    // below for a faulted listener, into a DOMAIN ERROR whose text names the
                    // original exception type.
                    try
                    {
                        // Stop any existing server and set up global state with proper thread safety
                        lock (HTLS_lock)
                        {
                            // Stop any existing server first
                            if (HTLS_host != null)
                            {
                                // The token is cancelled first so the running listener can observe
                                // it, and then the old host is stopped synchronously; Task.Wait
                                // wraps any failure in an AggregateException.
                                HTLS_cts?.Cancel();
                                try
                                {
                                    HTLS_host.StopAsync().Wait();
                                }
                                catch (AggregateException ex)
                                {
                                    // Server may have already stopped, ignore expected exceptions
                                    foreach (Exception innerEx in ex.InnerExceptions)
                                    {
                                        // Disposal and cancellation exceptions are expected when a
                                        // host is already shutting down, so they are dropped. Any
                                        // other exception is only logged, and the replacement goes
                                        // ahead.
                                        if (!(innerEx is ObjectDisposedException) &&
                                            !(innerEx is TaskCanceledException) &&
                                            !(innerEx is OperationCanceledException))
                                        {
                                            HTLS_Log("⎕HTLS: Listen: Unexpected exception stopping old host: " + innerEx.Message, "");
                                        }
                                    }
                                }
                                // The old host is disposed and the field cleared before the new
                                // one is assigned further down in the same lock.
                                HTLS_host.Dispose();
                                HTLS_host = null;
                            }

                            // A cancelled source cannot be reused, so it is disposed and a new one
                            // is created before the new listener task starts.
                            HTLS_cts?.Dispose();
                            HTLS_cts = new CancellationTokenSource();
                            // Remembers the interpreter instance for use outside this call.
                            HTLS_apl = apl;

                            // Initialize new-style tracking
                            HTLS_allConfiguredUrls = new List<HtlUrlInfo>();
                            // The same HtlUrlInfo objects go into both lists. A later RESUME can
                            // therefore put the configured entry back, with its client id, into
                            // the active list.
                            HTLS_currentUrls = new List<HtlUrlInfo>();
                            foreach (string url in urls)
                            {
                                HtlUrlInfo info = new HtlUrlInfo
                                {
                                    Url = url,
                                    ClientId = clientId ?? string.Empty
                                };
                                HTLS_allConfiguredUrls.Add(info);
                                HTLS_currentUrls.Add(info);
                            }

                            // Store host BEFORE starting listener task to avoid race condition
                            HTLS_host = host;
                            // The listener starts inside the lock, after host, token source and
                            // URL lists have all been replaced, so it never sees a mix of old and
                            // new state.
                            HTLS_listenerTask = Task.Run(() => HTLS_Listener());
                        }

                        // Quick settle period for immediate bind errors
                        Thread.Sleep(KLUDGE_MAX_ENCODING_NAME_LENGTH);
                        // After the short sleep, a listener task that has already faulted is
                        // reported with its base exception and any inner exception. A listener
                        // that fails after this check is not detected here.
                        if (HTLS_listenerTask.IsFaulted)
                        {
                            Exception? ex = HTLS_listenerTask.Exception?.GetBaseException();
                            sb.AppendLine("⎕HTLS: Failed to start server: IsFaulted");
                            if (ex != null)
                            {
                                sb.AppendLine($"Exception Type: {ex.GetType().Name}");
                                sb.AppendLine($"Message: {ex.Message}");
                                if (ex.InnerException != null)
                                {
                                    sb.AppendLine($"Inner Exception: {ex.InnerException.GetType().Name}");
                                    sb.AppendLine($"Inner Message: {ex.InnerException.Message}");
                                }
                            }
                            else  sb.AppendLine("Unknown error - no exception details available");
                            throw new DomainError(sb.ToString().TrimEnd(), true);
                        }

                        string listenMessage;
                        if (urls.Count == 1) listenMessage = "⎕HTLS: Server listening on " + urls[0]; else listenMessage = $"⎕HTLS: Server listening on {urls.Count} endpoints: {string.Join(", ", urls)}";

                        string returnValue = listenMessage;
                        result = Aval.MakeChars(returnValue, true);
                    }
                    catch (AggregateException agg)
                    {
                        // GetBaseException returns the innermost exception that started the chain,
                        // so the message shows the real cause rather than the wrapper.
                        Exception inner = agg.GetBaseException();
                        sb = new StringBuilder();
                        sb.AppendLine("⎕HTLS: Listen: AggregateException:");
                        if (inner != null)
                        {
                            sb.AppendLine($"Type: {inner.GetType().Name}");
                            sb.AppendLine($"Message: {inner.Message}");
                        }
                        else sb.AppendLine("Unknown error - no exception details available");
                        throw new DomainError(sb.ToString().TrimEnd(), true);
                    }
                    catch (Exception outer)
                    {
                        // Catches everything else, including the DOMAIN ERROR thrown above for a
                        // faulted listener, which is wrapped a second time here.
                        sb = new StringBuilder();
                        sb.AppendLine("⎕HTLS: Listen: Outer Exception:");
                        sb.AppendLine($"Type: {outer.GetType().Name}");
                        sb.AppendLine($"Message: {outer.Message}");
                        throw new DomainError(sb.ToString().TrimEnd(), true);
                    }
                    break;
                }

                case "PAUSE":
                { // PAUSE - Pause listening on URLs (or all URLs if no URLs provided)
                    // An empty list after parsing means every active URL is paused.
                    List<string> urlsToPause = new List<string>();
                    if (avRight.Rank > 1) throw new RankError("⎕HTLS: PAUSE");
                    // A scalar or simple character argument, such as 'Pause' alone, names no URLs.
                    // A string or nested vector contributes its elements after the action word,
                    // skipping blanks and adding a trailing slash to each.
                    switch (avRight.Type)
                    {
                        case DT.Zc: case DT.Char: case DT.Ucs:
                        case DT.Int:
                        case DT.Double: break;
                        case DT.String:
                        case DT.Aval:
                            if (avRight.Shape[0] > 1)
                            {
                                for (int i = 1; i < avRight.Shape[0]; i++)
                                {
                                    string url = avRight.PickString(i);
                                    if (string.IsNullOrEmpty(url)) continue;
                                    if (url[url.Length - 1] != '/') url += "/";
                                    urlsToPause.Add(url);
                                }
                            }
                            break;
                        // Any other argument type is rejected before the server state is read.
                        default: throw new DomainError("⎕HTLS: PAUSE");
                    }

                    // From here on, failures, including the DOMAIN ERRORs thrown inside this
                    // block, are caught and returned as character text rather than signalled.
                    try
                    {
                        List<string> notFound = new List<string>();
                        List<HtlUrlInfo> remainingUrls;
                        lock (HTLS_lock)
                        {
                            // A server whose URLs are all paused also has an empty active list, so
                            // pausing again is refused the same way as pausing with no server.
                            if (HTLS_currentUrls == null || HTLS_currentUrls.Count == 0) throw new DomainError("⎕HTLS: No server configured. Use LISTEN first.");
                            // The work is done on a copy, so the shared list changes only once the
                            // stop or the replacement host is in place.
                            remainingUrls = new List<HtlUrlInfo>(HTLS_currentUrls);
                            if (urlsToPause.Count == 0) remainingUrls.Clear(); // Pause all - remove all URLs
                            else
                            {
                                foreach (string urlToPause in urlsToPause)
                                {
                                    // Every entry equivalent to the requested URL is removed. A
                                    // URL matching none is collected, so the whole pause is
                                    // refused before anything is stopped.
                                    int removed = remainingUrls.RemoveAll(info => HtlUrlInfo.AreUrlsEquivalent(info.Url, urlToPause));
                                    if (removed == 0) notFound.Add(urlToPause);
                                }
                            }
                        }

                        if (notFound.Count > 0) throw new DomainError("⎕HTLS: Pause: Supplied URL(s) to pause not listening: " + string.Join(", ", notFound));

                        // If no URLs remain, stop the server
                        if (remainingUrls.Count == 0)
                        {
                            // When every URL is paused, the host is stopped and the listener
                            // awaited. The configured list is kept, so a RESUME with no URLs can
                            // bring all of them back.
                            lock (HTLS_lock)
                            {
                                HTLS_cts?.Cancel();
                            }

                            HTLS_host?.StopAsync().Wait();
                            try
                            {
                                // Waiting for the listener makes sure its task has finished before
                                // the active list is emptied.
                                HTLS_listenerTask?.Wait();
                            }
                            catch (AggregateException ex)
                            {
                                foreach (Exception innerEx in ex.InnerExceptions)
                                {
                                    if (!(innerEx is ObjectDisposedException) &&
                                        !(innerEx is TaskCanceledException) &&
                                        !(innerEx is OperationCanceledException))
                                    {
                                        return Aval.MakeChars("⎕HTLS: Pause: Unexpected exception: " + innerEx.Message, true);
                                    }
                                }
                            }

                            lock (HTLS_lock)
                            {
                                HTLS_currentUrls = remainingUrls; // Empty list
                            }

                            string pauseMessage;
                            // The message depends on how the pause was requested: with no URLs,
                            // with one URL named, or with a count of URLs.
                            if (urlsToPause.Count == 0) pauseMessage = "⎕HTLS: Paused all endpoints. Server stopped."; else if (urlsToPause.Count == 1) pauseMessage = "⎕HTLS: Paused " + urlsToPause[0] + ". All endpoints paused."; else pauseMessage = $"⎕HTLS: Paused {urlsToPause.Count} URLs. All endpoints paused.";

                            string returnValue = pauseMessage;
                            result = Aval.MakeChars(returnValue, true);
                            // Leaves the switch from inside the try block, skipping the restart
                            // path below.
                            break;
                        }

                        // Otherwise, restart with remaining URLs

                        List<string> urlList = remainingUrls.Select(info => info.Url).ToList();
                        (IWebHost webHost, bool isFaulted, string message) = HTLS_CreateHost(urlList, certificatePath, certificatePassword);
                        // In a partial pause, a host bound to the remaining URLs, with the
                        // certificate from LISTEN, is built first. If that fails, the old host
                        // keeps serving every URL, and the error comes back as text.
                        if (isFaulted) throw new DomainError("⎕HTLS: Pause: " + message);
                        // Successfully created new host
                        lock (HTLS_lock)
                        {
                            // The swap happens under one lock: cancel and stop the old host,
                            // dispose it and its token source, then install the new token source,
                            // URL list and host before starting the listener.
                            HTLS_cts?.Cancel();
                            try
                            {
                                HTLS_host?.StopAsync().Wait();
                            }
                            catch (AggregateException ex)
                            {
                                // Server may have already stopped, ignore expected exceptions
                                foreach (Exception innerEx in ex.InnerExceptions)
                                {
                                    if (!(innerEx is ObjectDisposedException) &&
                                        !(innerEx is TaskCanceledException) &&
                                        !(innerEx is OperationCanceledException))
                                    {
                                        HTLS_Log("⎕HTLS: Pause: Unexpected exception stopping host: " + innerEx.Message, "");
                                    }
                                }
                            }

                            HTLS_host?.Dispose();
                            HTLS_cts?.Dispose();
                            HTLS_cts = new CancellationTokenSource();

                            // Update URL tracking
                            HTLS_currentUrls = remainingUrls;
                            // Store host BEFORE starting listener task to avoid race condition
                            HTLS_host = webHost;
                            HTLS_listenerTask = Task.Run(() => HTLS_Listener());
                        }

                        // Quick settle period for immediate bind errors
                        Thread.Sleep(KLUDGE_MAX_ENCODING_NAME_LENGTH);
                        // A failed restart is reported, but the old host is already gone at this
                        // point, so nothing is listening.
                        if (HTLS_listenerTask.IsFaulted)
                        {
                            Exception? ex = HTLS_listenerTask.Exception?.GetBaseException();
                            throw new DomainError("⎕HTLS: Pause: Failed to restart server: " + (ex?.Message ?? "Unknown error"));
                        }

                        string resultMessage;
                        if (urlsToPause.Count == 1) resultMessage = "⎕HTLS: Paused " + urlsToPause[0]; else resultMessage = $"⎕HTLS: Paused {urlsToPause.Count} URLs";
                        resultMessage += $". Server still listening on {remainingUrls.Count} endpoint(s)";
                        result = Aval.MakeChars(resultMessage, true);
                    }
                    catch (Exception ex)
                    {
                        result = Aval.MakeChars("⎕HTLS: " + ex.Message, true);
                    }
                    break;
                }

                case "RESUME":
                { // RESUME - Resume listening on URLs (defaults to all formerly configured URLs)
                    // An empty list after parsing means every URL from the latest LISTEN is
                    // resumed.
                    List<string> urlsToResume = new List<string>();
                    // Check if URLs were provided
                    if (avRight.Rank > 1) throw new RankError("⎕HTLS: RESUME");
                    // Parsing matches PAUSE: URLs are taken from the elements after the action
                    // word, blanks are skipped and trailing slashes are added.
                    switch (avRight.Type)
                    {
                        case DT.Zc: case DT.Char: case DT.Ucs:
                        case DT.Int:
                        case DT.Double: break;
                        case DT.String:
                        case DT.Aval:
                            if (avRight.Shape[0] > 1)
                            {
                                for (int i = 1; i < avRight.Shape[0]; i++)
                                {
                                    string url = avRight.PickString(i);
                                    if (string.IsNullOrEmpty(url)) continue;
                                    if (url[url.Length - 1] != '/') url += "/";
                                    urlsToResume.Add(url);
                                }
                            }
                            break;
                        default: throw new DomainError("⎕HTLS: RESUME");
                    }

                    try
                    {
                        // If no URLs provided, use all configured URLs
                        if (urlsToResume.Count == 0)
                        {
                            // The defaults come from the configured list, which STOP and SERVEROFF
                            // clear. After those actions, RESUME with no URLs reports that nothing
                            // has been configured.
                            lock (HTLS_lock)
                            {
                                if (HTLS_allConfiguredUrls == null || HTLS_allConfiguredUrls.Count == 0) throw new DomainError("⎕HTLS: Resume: No URLs have been configured. Use LISTEN first.");
                                urlsToResume = HTLS_allConfiguredUrls.Select(info => info.Url).ToList();
                            }
                        }

                        List<string> alreadyActive = new List<string>();
                        List<HtlUrlInfo> allUrls;

                        lock (HTLS_lock)
                        {
                            // The copy below needs a list, so a null active list is replaced by an
                            // empty one.
                            if (HTLS_currentUrls == null) HTLS_currentUrls = new List<HtlUrlInfo>();
                            allUrls = new List<HtlUrlInfo>(HTLS_currentUrls);

                            // Each URL must parse as an absolute URI. A URL already active is
                            // recorded and skipped. Otherwise the configured entry, with its
                            // client id, is added back, or a new entry with an empty client id is
                            // added for a URL that LISTEN never named.
                            foreach (string urlToResume in urlsToResume)
                            {
                                if (!Uri.TryCreate(urlToResume, UriKind.Absolute, out _)) throw new DomainError("⎕HTLS: Resume: Invalid URL format: " + urlToResume);
                                if (allUrls.Any(info => HtlUrlInfo.AreUrlsEquivalent(info.Url, urlToResume)))
                                {
                                    alreadyActive.Add(urlToResume);
                                    continue;
                                }
                                HtlUrlInfo? existingInfo = HTLS_allConfiguredUrls.FirstOrDefault(info => HtlUrlInfo.AreUrlsEquivalent(info.Url, urlToResume));
                                if (existingInfo != null) allUrls.Add(existingInfo); else allUrls.Add(new HtlUrlInfo { Url = urlToResume, ClientId = string.Empty });
                            }
                        }

                        // When nothing was added, the count is unchanged and no host is rebuilt.
                        // For example, resuming two URLs that are both active returns 'All 2 URLs
                        // are already active'.
                        if (allUrls.Count == HTLS_currentUrls.Count)
                        {
                            string response;
                            if (alreadyActive.Count == 1) response = "⎕HTLS: Resume: URL is already active: " + alreadyActive[0]; else response = $"⎕HTLS: Resume: All {alreadyActive.Count} URLs are already active";
                            result = Aval.MakeChars(response, true);
                            break;
                        }

                        // The new host binds the full union of the URLs still active and the newly
                        // resumed ones, not just the resumed ones.
                        List<string> urlList = allUrls.Select(info => info.Url).ToList();
                        (IWebHost webHost, bool isFaulted, string message) = HTLS_CreateHost(urlList, certificatePath, certificatePassword);
                        if (isFaulted) throw new DomainError("⎕HTLS: Resume: " + message);
                        List<string> resumedUrls = new List<string>();
                        // alreadyActive holds the requested strings themselves, so an exact
                        // Contains test is enough to split the requested URLs into resumed and
                        // already active.
                        foreach (string url in urlsToResume)  if (!alreadyActive.Contains(url)) resumedUrls.Add(url);
                        // Successfully created new host
                        lock (HTLS_lock)
                        {
                            // After a STOP the host field is null, so there is nothing to stop and
                            // only the token source is replaced.
                            if (HTLS_host != null)
                            {
                                HTLS_cts?.Cancel();
                                try
                                {
                                    HTLS_host?.StopAsync().Wait();
                                }
                                catch (AggregateException ex)
                                {
                                    foreach (Exception innerEx in ex.InnerExceptions)
                                    {
                                        if (!(innerEx is ObjectDisposedException) &&
                                            !(innerEx is TaskCanceledException) &&
                                            !(innerEx is OperationCanceledException))
                                        {
                                            HTLS_Log("⎕HTLS: Resume: Unexpected exception stopping host: " + innerEx.Message, "");
                                        }
                                    }
                                }
                                HTLS_host?.Dispose();
                            }
                            HTLS_cts?.Dispose();
                            HTLS_cts = new CancellationTokenSource();
                            // The merged list becomes the active list only after the old host has
                            // been stopped and disposed.
                            HTLS_currentUrls = allUrls;
                            // Store host BEFORE starting listener task to avoid race condition
                            HTLS_host = webHost;
                            HTLS_listenerTask = Task.Run(() => HTLS_Listener());
                        }

                        // Quick settle period for immediate bind errors
                        Thread.Sleep(KLUDGE_MAX_ENCODING_NAME_LENGTH);
                        if (HTLS_listenerTask.IsFaulted)
                        {
                            Exception? ex = HTLS_listenerTask.Exception?.GetBaseException();
                            throw new DomainError("⎕HTLS: Resume: Failed to restart server: " + (ex?.Message ?? "Unknown error"));
                        }

                        string resultMessage;
                        // One resumed URL is named alone, two or three are listed, and four or
                        // more are shown as a count plus the first three. For example, five URLs
                        // give 'Resumed 5 URLs: a, b, c...'.
                        if (resumedUrls.Count == 1) resultMessage = "⎕HTLS: Resumed " + resumedUrls[0]; else if (resumedUrls.Count <= 3) resultMessage = $"⎕HTLS: Resumed {string.Join(", ", resumedUrls)}"; else resultMessage = $"⎕HTLS: Resumed {resumedUrls.Count} URLs: {string.Join(", ", new List<string> { resumedUrls[0], resumedUrls[1], resumedUrls[2] })}...";
                        resultMessage += $". Server now listening on {allUrls.Count} endpoint(s)";
                        if (alreadyActive.Count > 0)
                        {
                            // URLs that were already active are named when there are one or two,
                            // and only counted from three upwards.
                            if (alreadyActive.Count == 1) resultMessage += " (" + alreadyActive[0] + " already active)"; else if (alreadyActive.Count <= 2) resultMessage += $" ({string.Join(", ", alreadyActive)} already active)"; else resultMessage += $" ({alreadyActive.Count} already active)";
                        }

                        result = Aval.MakeChars(resultMessage, true);
                    }
                    catch (Exception ex)
                    {
                        result = Aval.MakeChars("⎕HTLS: " + ex.Message, true);
                    }
                    break;
                }

                case "URLINFO":
                {
                    // Returns a two-item vector whose first item is a character matrix of the URLs
                    // from the latest LISTEN and whose second item is a matrix of the URLs
                    // currently bound. A null list makes Select throw, and that message comes back
                    // as text.
                    try
                    {
                        string[] configuredUrls;
                        string[] activeUrls;

                        // Build URL arrays with proper thread safety
                        lock (HTLS_lock)
                        {
                            // Both arrays are copied under the lock so they describe the same
                            // moment, even if another action replaces the lists afterwards.
                            configuredUrls = HTLS_allConfiguredUrls.Select(info => info.Url).ToArray();
                            activeUrls = HTLS_currentUrls.Select(info => info.Url).ToArray();
                        }

                        // Create character matrices from the arrays
                        Aval configuredMat = Aval.MakeCharMat(configuredUrls, true);
                        Aval activeMat = Aval.MakeCharMat(activeUrls, true);

                        // Create vector of 2 elements: configured URLs and active URLs
                        Aval urlInfoVector = new Aval(DT.Aval, 2);
                        urlInfoVector.AvalValues[0] = configuredMat; // All configured URLs
                        urlInfoVector.AvalValues[1] = activeMat;     // Currently active URLs

                        result = urlInfoVector;
                    }
                    catch (Exception ex)
                    {
                        result = Aval.MakeChars("⎕HTLS: UrlInfo: " + ex.Message, true);
                    }
                    break;
                }

                case "SERVEROFF":
                {
                    try
                    {
                        // The token source is cancelled and disposed and both URL lists are
                        // cleared under the lock. The host is then stopped and disposed outside
                        // it.
                        lock (HTLS_lock)
                        {
                            HTLS_cts?.Cancel();
                            HTLS_cts?.Dispose();

                            // Clear URL tracking lists to prevent stale data
                            HTLS_allConfiguredUrls?.Clear();
                            HTLS_currentUrls?.Clear();
                        }
                        HTLS_host?.StopAsync().Wait();
                        HTLS_host?.Dispose();
                        HTLS_host = null;

                        // Reset system state variable 
                        SA(apl, Aval.MakeChars("OFF", true));

                        // Environment.Exit terminates the whole process with exit code -1 once the
                        // host has been stopped.
                        Environment.Exit(-1);

                        result = Aval.MakeChars("⎕HTLS: Server listening stopped and server APL64 instance ended", true);
                    }
                    catch (Exception ex)
                    {
                        result = Aval.MakeChars("⎕HTLS: " + ex.Message, true);
                    }
                    break;
                }

                case "STOP":
                {
                    try
                    {
                        // Only the cancellation is done under the lock; the blocking stop and the
                        // wait for the listener run without holding it.
                        lock (HTLS_lock)
                        {
                            HTLS_cts?.Cancel();
                        }

                        HTLS_host?.StopAsync().Wait();

                        try
                        {
                            // Waiting for the listener makes sure its task has ended before its
                            // token source is disposed below.
                            HTLS_listenerTask?.Wait();
                        }
                        catch (AggregateException ex)
                        {
                            // Expected exceptions when stopping - ignore these
                            foreach (Exception innerEx in ex.InnerExceptions)
                            {
                                // Cancellation and disposal exceptions are the normal outcome of
                                // this shutdown and are ignored; anything else is only logged, and
                                // the shutdown continues.
                                if (!(innerEx is ObjectDisposedException) &&
                                    !(innerEx is TaskCanceledException) &&
                                    !(innerEx is OperationCanceledException))
                                {
                                    HTLS_Log("⎕HTLS: Stop: Unexpected exception: " + innerEx.Message, "");
                                }
                            }
                        }

                        lock (HTLS_lock)
                        {
                            // Unlike pausing every URL, STOP also clears the configured list, so a
                            // later RESUME has nothing to restore and LISTEN is needed again.
                            HTLS_cts?.Dispose();

                            // Clear URL tracking lists to prevent stale data
                            HTLS_allConfiguredUrls?.Clear();
                            HTLS_currentUrls?.Clear();
                        }

                        // The field is nulled so RESUME and LISTEN see that no host exists.
                        HTLS_host?.Dispose();
                        HTLS_host = null;

                        result = Aval.MakeChars("⎕HTLS: Server listening stopped", true);
                    }
                    catch (Exception ex)
                    {
                        result = Aval.MakeChars("⎕HTLS: " + ex.Message, true);
                    }
                    break;
                }

                // GETLOG - Returns lines currently in the HTLS log file
                case "GETLOG":
                    {
                        try
                        {
                            // A blank path from GetLogPath means logging is off. The break
                            // statements inside the try block leave the whole switch with the
                            // message already set.
                            string tempPath = GetLogPath();
                            if (string.IsNullOrWhiteSpace(tempPath))
                            {
                                result = Aval.MakeChars("⎕HTLS: Logging is not enabled. Use LogFileOption to set a log file path.", true);
                                break;
                            }

                            if (!File.Exists(tempPath))
                            {
                                result = Aval.MakeChars("⎕HTLS: No log file exists", true);
                                break;
                            }

                            // Each line of the file becomes one row of the returned character
                            // matrix.
                            string[] lines = File.ReadAllLines(tempPath);
                            result = Aval.MakeCharMat(lines, true);
                        }
                        catch (Exception ex)
                        {
                            result = Aval.MakeChars("⎕HTLS: GetLog: " + ex.Message, true);
                        }
                        break;
                    }

                // CLEARLOG - Wipes all HTLS log files matching our base log name, including rotated versions
                case "CLEARLOG":
                    // ClearLogAction returns a success flag together with a message. Only the
                    // message is used here, whatever the flag says.
                    result = ClearLogAction().Item2;
                    break;

                // LOGFILEOPTIONS - Query current log settings (no arg) or configure them (4-element vector arg)
                case "LOGFILEOPTIONS":
                    {
                        // Build the current log file configuration vector
                        Aval currentLogConfig = new Aval(DT.Aval, 4);
                        // The current settings are captured before any change: the path (empty
                        // when unset), the maximum size, the maximum file count, and the header
                        // flag as 1 or 0. This vector is the reply to a query. It is also returned
                        // after a reconfiguration whose clear step reports failure, and then it
                        // shows the previous settings.
                        currentLogConfig.AvalValues[0] = Aval.MakeChars(HTLS_logPath ?? string.Empty, true);
                        currentLogConfig.AvalValues[1] = new Aval((double)HTLS_logMaxSize);
                        currentLogConfig.AvalValues[2] = new Aval((double)HTLS_logMaxFiles);
                        currentLogConfig.AvalValues[3] = new Aval(HTLS_logIncludeHeader ? 1 : 0);

                        // If an argument was supplied, configure the log file instead of just querying
                        if (avRight.Type == DT.Aval)
                        {
                            // Validate the argument is a rank 1 4-element vector
                            if (avRight.Rank != 1) throw new RankError("⎕HTLS: LogFileOptions requires a rank 1 argument (vector of 4 elements)");
                            // The count of 5 includes the action word, so the form is
                            // ('LogFileOptions' path maxSize maxFiles includeHeader). A simple
                            // argument such as 'LogFileOptions' alone is just a query.
                            if (avRight.Shape[0] != 5) throw new LengthError("⎕HTLS: LogFileOptions requires 4 arguments (path maxSize maxFiles includeHeader)");

                            // Parse and validate each element of the configuration vector
                            string logPathArg = avRight.Pick(1).GetString();
                            int logMaxSizeArg = avRight.Pick(2).GetInt();
                            int logMaxFilesArg = avRight.Pick(3).GetInt();
                            // Any nonzero value turns the header on; for example, 2 and -1 both
                            // count as true.
                            bool logIncludeHeaderArg = avRight.Pick(4).GetInt() != 0;

                            // Reject negative sizes and counts
                            if (logMaxSizeArg < 0) throw new DomainError("⎕HTLS: LogFileOptions: MaxSize cannot be negative");
                            // Zero passes both checks, so only negative values are rejected.
                            if (logMaxFilesArg < 0) throw new DomainError("⎕HTLS: LogFileOptions: MaxFiles cannot be negative");

                            // Create the log file immediately if it doesn't already exist, so
                            // a typo in the path surfaces here rather than later on first write.
                            if (!string.IsNullOrWhiteSpace(logPathArg))
                            {
                                // A blank path skips the file check but is still stored below,
                                // replacing any earlier path.
                                try
                                {
                                    // Ensure the directory for the log file exists
                                    string logDirectory = Path.GetDirectoryName(logPathArg);
                                    // For a bare file name, GetDirectoryName returns an empty
                                    // string, so no directory is created and the file is resolved
                                    // against the current directory.
                                    if (!string.IsNullOrEmpty(logDirectory) && !Directory.Exists(logDirectory))
                                    {
                                        Directory.CreateDirectory(logDirectory);
                                    }

                                    // Create the file if it doesn't already exist
                                    if (File.Exists(logPathArg))
                                    {
                                        // File already exists - open it for append to confirm it is writable
                                        using (File.Open(logPathArg, FileMode.Append, FileAccess.Write))
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // File doesn't exist - create it then close it
                                        using (File.Create(logPathArg))
                                        {
                                        }
                                    }
                                }
                                catch (UnauthorizedAccessException ex)
                                {
                                    // Each failure is rethrown as a DOMAIN ERROR before the
                                    // settings are assigned, so the previous log configuration
                                    // stays in effect.
                                    throw new DomainError("⎕HTLS: LogFileOptions: Cannot create log file (access denied): " + logPathArg + ". " + ex.Message);
                                }
                                catch (DirectoryNotFoundException ex)
                                {
                                    throw new DomainError("⎕HTLS: LogFileOptions: Cannot create log file directory: " + logPathArg + ". " + ex.Message);
                                }
                                catch (IOException ex)
                                {
                                    throw new DomainError("⎕HTLS: LogFileOptions: Cannot create log file (I/O error): " + logPathArg + ". " + ex.Message);
                                }
                                catch (Exception ex)
                                {
                                    throw new DomainError($"⎕HTLS: LogFileOptions: Cannot create log file: {logPathArg}. {ex.GetType().Name}: {ex.Message}");
                                }
                            }

                            // Assign validated values to globals before clearing/rotating
                            // so ClearLogAction uses the new settings
                            HTLS_logPath = logPathArg;
                            HTLS_logMaxSize = logMaxSizeArg;
                            HTLS_logMaxFiles = logMaxFilesArg;
                            HTLS_logIncludeHeader = logIncludeHeaderArg;

                            // Run CLEARLOG with the new settings and return its message on success
                            (bool success, Aval msg) clearResult = ClearLogAction();
                            // On success, the clear step's message replaces the settings vector as
                            // the result.
                            if (clearResult.success)
                            {
                                result = clearResult.msg;
                                break;
                            }
                        }

                        result = currentLogConfig;
                        break;
                    }

                default:
                    // Any action word not matched above, after trimming and upper-casing, raises
                    // DOMAIN ERROR with the word in the message.
                    throw new DomainError("⎕HTLS: Unknown action '" + action + "'");
            }
            return result;
        }
    }
}
