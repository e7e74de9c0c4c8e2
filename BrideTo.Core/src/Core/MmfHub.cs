/*
 * Runs the 64-bit end of a link to a child BrideTo32.exe process. Start creates a memory map, a
 * connection pipe and named events, all named from a fresh GUID, launches the child with that
 * GUID, and waits until the child connects. A state word and a sequence in the map's prefix,
 * reached through native functions under a lock, mark what the buffer holds; the payload is Aval
 * values after the prefix. Send writes a request and usually polls for its own reply, while InProc
 * wakes on Notify64Event and calls Receive for messages that arrive while no Send runs. Failure,
 * shutdown or child exit calls Stop, and StopProc then ends the child.
 */
using BrideTo.Data;
using BrideTo.Files;
using System.Diagnostics;
using System.IO.MemoryMappedFiles;
using System.IO.Pipes;
using System.Runtime.InteropServices;

namespace BrideTo.Core;

internal class MmfHub
{
  private Apl Apl;
  /// <summary>
  /// Braced GUID string made fresh in Start; it prefixes the pipe, map and event names and is
  /// passed to the child as /MMF=.
  /// </summary>
  private string RootGuid = null!;
  private NamedPipeServerStream ConnPipe = null!;
  private MemoryMappedFile MmfFile = null!;
  private MemoryMappedViewStream? MmfViewStream;
  /// <summary>
  /// Set for the whole of Send; Receive checks it before and after taking the lock, and leaves the
  /// buffer to Send while it is true.
  /// </summary>
  private bool SendIsRunning;
  /// <summary>
  /// Manual-reset, so once set it stays signaled until a reader resets it while emptying the
  /// buffer; InProc waits on it.
  /// </summary>
  private EventWaitHandle Notify64Event = null!;
  /// <summary>
  /// Set after Send has written into the buffer and unlocked it.
  /// </summary>
  private EventWaitHandle Notify32Event = null!;
  internal WaitHandle RunEvent = null!;
  /// <summary>
  /// Order matters: WaitAny reports index 0 for StopEvent and 1 for RunEvent, and Send gives up
  /// waiting on either.
  /// </summary>
  internal WaitHandle[] Events_Stop_Run = null!;
  internal WaitHandle[] Events_Stop_PumpMsgDisableAck = null!;
  private EventWaitHandle PumpMsgEnableEvent = null!;
  private EventWaitHandle PumpMsgUpdateEvent = null!;
  private EventWaitHandle PumpMsgDisableEvent = null!;
  private EventWaitHandle PumpMsgDisableAckEvent = null!;
  private EventWaitHandle CancelEvent = null!;
  private EventWaitHandle CancelEventAck = null!;
  private EventWaitHandle? AllowAnyCallerEvent;
  private EventWaitHandle? AllowApxCallerEvent;
  private Process? Apl32Process;
  private Task? Apl32Task;
  internal ManualResetEventSlim? StopEvent;
  private AvalStream AvalStream = null!;
  /// <summary>
  /// Lock or poll attempts per round in Send; 0 or 1 still gives one attempt, because the loops are
  /// do-while.
  /// </summary>
  internal int WcInnerLoopCount;
  /// <summary>
  /// Polling rounds Send makes for a reply before it returns false.
  /// </summary>
  internal int WcOuterLoopCount;
  internal int WcAfterLoopCount;
  /// <summary>
  /// Address returned by the native init for the map; every native lock, state and sequence call
  /// takes it.
  /// </summary>
  internal long BufferAddress;
  /// <summary>
  /// Milliseconds Start waits for the child either to connect or to exit; the same value appears in
  /// the timeout message.
  /// </summary>
  private int ConnectTimeout = 10000000;
  /// <summary>
  /// Milliseconds StopProc lets the child exit on its own before killing it; 10000 is ten seconds.
  /// </summary>
  private int StopTimeout = 10000;
  private bool _isRunning = true;
  /// <summary>
  /// InProc and StopProc each signal their event as they start, so Start returns only once both
  /// loops are running.
  /// </summary>
  private ManualResetEventSlim InProcRunningEvent = new(false);
  private ManualResetEventSlim StopProcRunningEvent = new(false);

  internal MmfHub(Apl apl) => this.Apl = apl;

  /// <summary>
  /// Any exception on the way is caught below: Stop is called so StopProc ends the child, and the
  /// exception is rethrown as Apl32Error carrying only its message.
  /// </summary>
  public void Start()
  {
    try
    {
      RootGuid = Guid.NewGuid().ToString("B");
      // Out-only server pipe; here it only tells Start that the child has connected, and StopProc
      // closes it on shutdown.
      ConnPipe = new NamedPipeServerStream(RootGuid + "ConnPipe", PipeDirection.Out);
      MmfFile = MemoryMappedFile.CreateNew(RootGuid + "MMF", Apl.WBufSize);
      // Must come before the view: the native init gets the map and its full size and returns the
      // address used by every state call.
      BufferAddress = Init(MmfFile, Apl.WBufSize);
      // The view skips the prefix, so AvalStream position 0 is the first payload byte, and the
      // prefix is reached only through the native functions.
      MmfViewStream = MmfFile.CreateViewStream
      (
        MmfBufferPrefix.PrefixLength,
        Apl.WBufSize - MmfBufferPrefix.PrefixLength
      );
      AvalStream = new AvalStream(MmfViewStream!);
      // Global\\ names live in the Windows namespace shared across sessions; each event must be
      // newly created or Start fails.
      Notify64Event = new
      (
        false,
        EventResetMode.ManualReset,
        $"Global\\{RootGuid}Notify64Event",
        out bool createdNotify64Event
      );
      if (!createdNotify64Event)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdNotify64Event==false");
      }
      Notify32Event = new
      (
        false,
        EventResetMode.ManualReset,
        $"Global\\{RootGuid}Notify32Event",
        out bool createdNotify32Event
      );
      if (!createdNotify32Event)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdNotify32Event==false");
      }
      // A local slim event, not named, so only this process sees it; Stop sets it, and StopProc,
      // InProc and Send watch it.
      StopEvent = new(false);
      PumpMsgEnableEvent = new
      (
        false,
        EventResetMode.ManualReset,
        $"Global\\{RootGuid}PumpMsgEnableEvent",
        out bool createdPumpMsgEnable
      );
      // EventWaitHandle enables the PumpMsgProc to return (to SendMessageW)
      // and so is used tocontrol the handling of pending callbacks
      if (!createdPumpMsgEnable)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdPumpMsgEnable==false");
      }
      PumpMsgUpdateEvent = new
      (
        false,
        EventResetMode.ManualReset,
        $"Global\\{RootGuid}PumpMsgUpdateEvent",
        out bool createdPumpMsgUpdate
      );
      if (!createdPumpMsgUpdate)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdPumpMsgUpdate==false");
      }
      PumpMsgDisableEvent = new
      (
        false,
        EventResetMode.ManualReset,
        $"Global\\{RootGuid}PumpMsgDisableEvent",
        out bool createdPumpMsgDisable
      );
      if (!createdPumpMsgDisable)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdPumpMsgDisable==false");
      }
      // Auto-reset: one successful wait in EnableMessages uses up the acknowledgement.
      PumpMsgDisableAckEvent = new
      (
        false,
        EventResetMode.AutoReset,
        $"Global\\{RootGuid}PumpMsgDisableAckEvent",
        out bool createdPumpMsgDisableAck
      );
      if (!createdPumpMsgDisableAck)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdPumpMsgDisableAck==false");
      }
      // Auto-reset, as is its acknowledgement; Cancel resets the ack before setting this, so only
      // a new ack counts.
      CancelEvent = new
      (
        false,
        EventResetMode.AutoReset,
        $"Global\\{RootGuid}CancelEvent",
        out bool createdCancel
      );
      if (!createdCancel)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdCancel==false");
      }
      CancelEventAck = new
      (
        false,
        EventResetMode.AutoReset,
        $"Global\\{RootGuid}CancelAckEvent",
        out bool createdCancelAck
      );
      if (!createdCancelAck)
      {
        // Theoretically possible but unlikely to occur because
        // RootGuid is unique for each run of BrideTo64.exe
        throw new GenericError("MmfHub.Start createdCancelAck==false");
      }
      // RunEvent belongs to the Executor; Send stops polling once it is signaled.
      RunEvent = Apl.Executor.RunEvent.WaitHandle;
      Events_Stop_Run = [StopEvent.WaitHandle, RunEvent];
      Events_Stop_PumpMsgDisableAck = [StopEvent.WaitHandle, PumpMsgDisableAckEvent];
      // But don't do following check before all the above objects are created
      if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
      {
        throw new Apl32Error
        (
          $"Win32-dependent features of APL64 are not available "
        + $"in the {RuntimeInformation.OSDescription} operating system"
        );
      }
      // The child executable is looked for beside the assembly that holds Apl.
      string apl32 = Path.Combine
      (
        Path.GetDirectoryName(typeof(Apl).Assembly.Location)!,
        "BrideTo32.exe"
      );
      string args = Apl.aplSysState.Apl32ConfigPath.TrimEnd();
      Apl32Process = new();
      ProcessStartInfo psi = Apl32Process.StartInfo;
      psi.UseShellExecute = false;
      psi.FileName = apl32;
      string arguments = $"/MMF={RootGuid}";
      string s = args;
      // A path with a space is quoted so it stays one argument; for a config path a b.ini the
      // arguments become /MMF={guid} "a b.ini".
      if (s.Length > 0)
      {
        if (s.Contains(' '))
        {
          s = '\"' + s + '\"';
        }
        arguments += " " + s;
      }
      if (!string.IsNullOrEmpty(Apl.AplA32CmdLineArgs))
      {
        arguments += Apl.AplA32CmdLineArgs;
      }
      psi.Arguments = arguments;
      Apl32Process.Start();
      // Watcher task: whenever the child exits, for any reason, Stop runs, which also ends InProc
      // and releases StopProc.
      Apl32Task = Task.Run
      (
        () =>
        {
          try
          {
            // will return only after BrideTo32.exe terminates
            Apl32Process.WaitForExit();
          }
          finally
          {
            Stop();
          }
        }
      );
      // Index 0 means the child exited before connecting and 1 means it connected; Task.WaitAny
      // returns -1 on timeout, which falls to default.
      Task[] tasks = [Apl32Task, ConnPipe.WaitForConnectionAsync()];
      switch (Task.WaitAny(tasks, ConnectTimeout))
      {
        case 0:
          throw new Exception($"Process has terminated unexpectedly "
                            + $"with ExitCode {Apl32Process.ExitCode}");
        case 1:
          break;
        default:
          throw new Exception($"ConnPipe not connected "
                            + $"in {ConnectTimeout} msec");
      }
      // Both run on pool threads for the life of the link.
      Task.Run(() => { StopProc(); });
      Task.Run(() => { InProc(); });
      WaitHandle.WaitAll([InProcRunningEvent.WaitHandle,
                          StopProcRunningEvent.WaitHandle]);
    }
    catch (Exception e)
    {
      Stop();
      throw new Apl32Error(e.Message);
    }
  }

  /// <summary>
  /// Called from the watcher task, from InProc and from Start's catch, so it may run more than
  /// once; the damage flag ends InProc's loop and Send's retries, and StopEvent releases StopProc.
  /// </summary>
  public void Stop()
  {
    Apl.SetA32Damage();
    _isRunning = false;
    StopEvent?.Set();
  }

  /// <summary>
  /// Closes only a connected pipe; any exception is swallowed, so shutdown goes on.
  /// </summary>
  private void ClosePipe(NamedPipeServerStream pipe)
  {
    try
    {
      if (pipe is { IsConnected: true })
      {
        pipe.Close();
      }
    }
    catch
    {
    }
  }

  // wait for enable to take effect
  internal void EnableMessages(bool enable)
  {
    // Nothing happens when the enable event already matches the request, so repeated calls with
    // the same value do nothing.
    if (enable != PumpMsgEnableEvent.WaitOne(0))
    {
      if (enable)
      {
        // Old disable and ack signals are cleared before enabling, so a later disable waits for a
        // new ack; the enable path returns without waiting.
        PumpMsgDisableEvent.Reset();
        PumpMsgDisableAckEvent.Reset();
        PumpMsgEnableEvent.Set();      // Enable
      }
      else
      {
        PumpMsgEnableEvent.Reset();
        // cancel any previous DisableAck
        PumpMsgDisableAckEvent.Reset();
        // After signaling disable, loops in one-second waits until StopEvent (index 0) or the ack
        // (index 1) arrives, with no overall limit.
        PumpMsgDisableEvent.Set();   // Disable
        while (true)
        {
          switch (WaitHandle.WaitAny(Events_Stop_PumpMsgDisableAck,
                                        1000))
          {
            case 0:
              return;
            case 1:
              return;
            case WaitHandle.WaitTimeout:
              // may take a while for PumpMsgDisable event to
              // trigger PumpMsgProc to Reset PumpMsgDisableEvent
              // and for PumpMsgProc to return
              // continue and wait for DisableAck again.
              // This is necessary because event PumpMsgDisableAckEvent
              // has reset semantics so was stuck from last time.
              if (PumpMsgDisableEvent.WaitOne(0))
              {
                // uh-oh another thread has already triggered Disable?
              }
              else
              {
                // Re-signals disable only when it has already been reset, then waits another
                // second.
                PumpMsgDisableEvent.Set();
              }

              break;
            default:
              return;
          }
        }
      }
    }
  }

  // Apl32 code may be in _InProc_ when this proc starts
  // since both depend on BrideTo64.exe being fully started.
  // Launching of Apl32 is asynchronous and the connection
  // event with Apl32 is not perfectly synchronous ...
  // after the client Connect returns the BrideTo32.exe
  // process may in fact not have returned from WaitforConnection,
  // creating a race. Often (maybe always) during this brief
  // period Apl32 is dormant anyway.
  private void InProc()
  {
    // Signaled before the loop so Start's WaitAll can complete.
    InProcRunningEvent.Set();
    // StopEvent comes first, so when several are signaled WaitAny returns 0 and the loop ends
    // before it handles pending notifications.
    WaitHandle[] waitHandles =
    [
      StopEvent!.WaitHandle,
      PumpMsgUpdateEvent,
      Notify64Event
    ];
    try
    {
      // Only exit once StopEvent due any failure or because of A32 exit command
      while (!Apl.IsA32Damaged)
      {
        switch (WaitHandle.WaitAny(waitHandles))
        {
          case 1:
            {
              // Reset before handling, so a signal set during UpdateEnableMessages stays set and
              // is handled on the next pass.
              PumpMsgUpdateEvent.Reset();
              Apl.Executor.UpdateEnableMessages();
              continue;
            }
          case 2:
            {
              // Notify64Event stays signaled until Receive empties the buffer, so a Receive that
              // could not take the lock is tried again on the next wait.
              Receive();
              continue;
            }
          default:
            return;
        }
      }
    }
    catch (Exception e)
    {
      // An exception ends the loop; finally always calls Stop, so the link is marked damaged.
      Trace.WriteLine($"MmfHub.InProc exception: {e}");
    }
    finally
    {
      Stop();
    }
  }

  private void StopProc()
  {
    StopProcRunningEvent.Set();
    // Blocks for the life of the link; everything after it is shutdown.
    StopEvent!.Wait();
    ClosePipe(ConnPipe);
    // Waits StopTimeout milliseconds for the child to exit, then kills it; a failed kill is
    // ignored.
    if (Apl32Process != null && !Apl32Process.WaitForExit(StopTimeout))
    {
      try
      {
        Apl32Process.Kill();
      }
      catch
      {
      }
    }
  }

  // Send is a synchronous procedure. It may call the callback procedure OnCallback
  public bool Send
  (
    bool isCommand,
    long sequence,
    CommandAction action,
    Q32 qnum,
    Aval? rightArg,
    Aval? leftArg,
    out Aval? result
  )
  {
    // Returns true with result for a CommandDone of this sequence, and true with no result for a
    // non-command once TerminateCppAvail is written. It returns false on stop, run, used-up polls,
    // or when it handled another sequence's reply or a callback instead; an error for this
    // sequence throws GenericError.
    try
    {
      SendIsRunning = true;  // Receive won't access MmfViewStream until Send is returned from.
      result = null;
      bool notify = false;
      // Cleared when this pass handled a pending message; the request is then still written, but
      // Send returns false without polling for its reply.
      bool needsNotifyWhenAvailable = true;
      bool awaitResult = false;
      // Phase one: retry until the buffer is Empty and the request is written; only stop or damage
      // leave this loop early.
      for (;;)
      {
        int n = WcInnerLoopCount;
        do
        {
          // The key given here is passed again to Unlock in finally.
          if (MmfHub.Lock(BufferAddress, 400))
          {
            try
            {
              MmfState state = MmfHub.GetState(BufferAddress);
              switch (state)
              {
                case MmfState.Command0:
                {
                      long lastSeq = MmfHub.GetSequence(BufferAddress);
                      break;
                }
                case MmfState.Command1:
                {
                      long lastSeq = MmfHub.GetSequence(BufferAddress);
                      break;
                }
                case MmfState.Command2:
                {
                      long lastSeq = MmfHub.GetSequence(BufferAddress);
                      break;
                }
                // A reply or callback left in the buffer is dispatched first so the slot becomes
                // Empty; the handler runs while the lock is held.
                case MmfState.CommandDone:
                {
                      Notify64Event.Reset();
                      long seq = MmfHub.GetSequence(BufferAddress);
                      AvalStream.Position = 0;
                      Aval res = AvalStream.ReadAval();
                      OnResult(seq, res);
                      needsNotifyWhenAvailable = false;
                      MmfHub.SetState(BufferAddress, MmfState.Empty);
                      state = MmfState.Empty;
                      break;
                }
                case MmfState.CommandError:
                {
                      Notify64Event.Reset();
                      long seq = MmfHub.GetSequence(BufferAddress);
                      AvalStream.Position = 0;
                      Aval error = AvalStream.ReadAval();
                      OnError(seq, error);
                      needsNotifyWhenAvailable = false;
                      MmfHub.SetState(BufferAddress, MmfState.Empty);
                      state = MmfState.Empty;
                      break;
                }
                case MmfState.Callback:
                {
                      Notify64Event.Reset();
                      long seq = MmfHub.GetSequence(BufferAddress);
                      AvalStream.Position = 0;
                      Aval callback = AvalStream.ReadAval();
                      OnCallback(seq, callback);
                      needsNotifyWhenAvailable = false;
                      MmfHub.SetState(BufferAddress, MmfState.Empty);
                      state = MmfState.Empty;
                      break;
                }
                case MmfState.TerminateCppAvail:
                {
                      long lastSeq = MmfHub.GetSequence(BufferAddress);
                }
                break;
              }
              // Empty either from the start or after the dispatch above.
              if (state == MmfState.Empty)
              {
                notify = true;
                if (isCommand)
                {
                  // With both arguments, right then left is written and the state is Command2;
                  // with only right it is Command1; with none only the header is written, as
                  // Command0.
                  if (leftArg is not null)
                  {
                    AvalStream.Position = 0;
                    AvalStream.WriteAval(rightArg);
                    AvalStream.WriteAval(leftArg);
                    MmfHub.SetSeqActQnumState
                    (
                      BufferAddress,
                      sequence,
                      action,
                      qnum,
                      MmfState.Command2
                    );
                  }
                  else if (rightArg is not null)
                  {
                    AvalStream.Position = 0;
                    AvalStream.WriteAval(rightArg);
                    MmfHub.SetSeqActQnumState
                    (
                      BufferAddress,
                      sequence,
                      action,
                      qnum,
                      MmfState.Command1
                    );
                  }
                  else
                  {
                    MmfHub.SetSeqActQnumState
                    (
                      BufferAddress,
                      sequence,
                      action,
                      qnum,
                      MmfState.Command0
                    );
                  }
                  if (!needsNotifyWhenAvailable)
                    return false;
                  awaitResult = true;
                }
                else
                {
                  // Non-command request: sequence and TerminateCppAvail are written, and Send
                  // returns at once.
                  MmfHub.SetSeqState(BufferAddress, sequence, MmfState.TerminateCppAvail);
                  return true; // No response to 'release' command
                }
              }
            }
            catch (Exception)
            {
              // Apl32.Damaged exception
              throw;
            }
            finally
            {
              MmfHub.Unlock(BufferAddress, 400);
              // notify stays true once set, so Notify32Event is set after unlocking, also on the
              // early returns above.
              if (notify)
              {
                Notify32Event.Set();
              }
            }
          }
        } while (!awaitResult && --n > 0);
        if (awaitResult)
        {
          break;
        }
        if (StopEvent!.Wait(0))
        {
          return false;
        }
        if (Apl.IsA32Damaged)
        {
          throw new Apl32Damaged();
        }
      }
      // Waiting for other thread to update BufferState
      int n2 = WcOuterLoopCount;
      // Phase two: the state is polled without the lock, up to WcOuterLoopCount × WcInnerLoopCount
      // reads (2 × 3 = 6, for example), and stop and run are checked after each inner round.
      do
      {
        int m = WcInnerLoopCount;
        do
        {
          switch (MmfHub.GetState(BufferAddress))
          {
            case MmfState.CommandDone:
            case MmfState.CommandError:
            case MmfState.Callback:
              // The state is read again under the lock because it may change between the unlocked
              // read and the lock.
              if (MmfHub.Lock(BufferAddress, 500))
              {
                Exception? exception = null;
                try
                {
                  switch (MmfHub.GetState(BufferAddress))
                  {
                    case MmfState.CommandDone:
                    {
                      Notify64Event.Reset();
                      // The state is set Empty first; sequence and payload are still read while
                      // the lock is held.
                      MmfHub.SetState(BufferAddress, MmfState.Empty);
                      long seq2 = MmfHub.GetSequence(BufferAddress);
                      AvalStream.Position = 0;
                      Aval res = AvalStream.ReadAval();
                      // Only the reply for this sequence becomes the result; a reply for another
                      // sequence goes to its waiter through OnResult, and this Send returns false.
                      if (seq2 == sequence)
                      {
                        result = res;
                        return true;
                      }
                      OnResult(seq2, res);
                      return false;
                    }
                    case MmfState.CommandError:
                    {
                      Notify64Event.Reset();
                      MmfHub.SetState(BufferAddress, MmfState.Empty);
                      long seq3 = MmfHub.GetSequence(BufferAddress);
                      AvalStream.Position = 0;
                      Aval error = AvalStream.ReadAval();
                      if (seq3 == sequence)
                      {
                        // The error is thrown from finally after unlocking, which replaces the
                        // return false below.
                        exception = new GenericError(error.GetString());
                      }
                      else
                      {
                        OnError(seq3, error);
                      }
                      return false;
                    }
                    case MmfState.Callback:
                    {
                      Notify64Event.Reset();
                      MmfHub.SetState(BufferAddress, MmfState.Empty);
                      long seq4 = MmfHub.GetSequence(BufferAddress);
                      AvalStream.Position = 0;
                      Aval callback = AvalStream.ReadAval();
                      OnCallback(seq4, callback);
                      return false;
                    }
                  }
                }
                catch (Exception exception2)
                {
                  // The exception is logged and polling goes on.
                  Log.Event($"MmfHub.Send encountered Wait exception: {exception2}\n{exception2.StackTrace}", 'E');
                }
                finally
                {
                  MmfHub.Unlock(BufferAddress, 500);
                  if (exception is not null)
                  {
                    throw exception;
                  }
                }
              }
              break;
          }
        } while (--m > 0);
        // A signaled StopEvent or RunEvent ends the wait with false.
        switch (WaitHandle.WaitAny(Events_Stop_Run, 0))
        {
          case 0:
            return false;
          case 1:
            return false;
          case WaitHandle.WaitTimeout:
            break;
        }
        if (Apl.IsA32Damaged)
        {
          throw new Apl32Damaged();
        }
      } while (--n2 > 0);
      // All polls used up without a reply for this sequence.
      return false;
    }
    finally
    {
      // Cleared on every exit path, throws included, so Receive can take over.
      SendIsRunning = false;
    }
  }


  public void Receive()
  {
    if (SendIsRunning)     // When APL is the calling process, Send will be responsible.
      return;
    if (Apl.IsA32Damaged)
      return;
    // Unlocked peek: only reply and callback states are worth taking the lock for.
    MmfState state = MmfHub.GetState(BufferAddress);
    switch (state)
    {
      case MmfState.CommandDone:
      case MmfState.CommandError:
      case MmfState.Callback:
        bool unlock = true;
        if (MmfHub.Lock(BufferAddress, 600))
        {
          // only unlock if receive is not called
          try
          {
            if (SendIsRunning)   // After Lock, check whether Call was used
            {
              return;
            }
            switch (MmfHub.GetState(BufferAddress))
            {
              case MmfState.CommandDone:
              {
                Notify64Event.Reset();
                MmfHub.SetState(BufferAddress, MmfState.Empty);
                long seq = MmfHub.GetSequence(BufferAddress);
                AvalStream.Position = 0;
                Aval res = AvalStream.ReadAval();
                // The lock is released before dispatch, so the handler runs without holding the
                // buffer; clearing unlock keeps finally from unlocking a second time.
                unlock = false;
                MmfHub.Unlock(BufferAddress, 600);
                OnResult(seq, res);
                return;
              }
              case MmfState.CommandError:
              {
                Notify64Event.Reset();
                MmfHub.SetState(BufferAddress, MmfState.Empty);
                long seq = MmfHub.GetSequence(BufferAddress);
                AvalStream.Position = 0;
                Aval error = AvalStream.ReadAval();
                unlock = false;
                MmfHub.Unlock(BufferAddress, 600);
                OnError(seq, error);
                return;
              }
              case MmfState.Callback:
              {
                Notify64Event.Reset();
                MmfHub.SetState(BufferAddress, MmfState.Empty);
                long seq = MmfHub.GetSequence(BufferAddress);
                AvalStream.Position = 0;
                Aval callback = AvalStream.ReadAval();
                unlock = false;
                MmfHub.Unlock(BufferAddress, 600);
                OnCallback(seq, callback);
                return;
              }
            }
          }
          catch (Exception exception)
          {
            Log.Event($"MmfHub.Receive encountered exception: {exception}\n{exception.StackTrace}", 'E');
          }
          finally
          {
            // Unlocks after the early return, an exception, or a state that matched no case.
            if (unlock)
            {
              MmfHub.Unlock(BufferAddress, 600);
            }
          }
        }
        break;
    }
  }

  public void Cancel(long sequence)
  {
    // The ack is auto-reset and is reset here, so only an ack made after this set ends the wait
    // early.
    CancelEventAck.Reset();
    CancelEvent.Set();
    WaitHandle[] waitHandles = [CancelEventAck, 
                                StopEvent!.WaitHandle];
    // Waits up to 10000 ms (ten seconds) for the ack or stop; each outcome is only logged, and the
    // method returns.
    switch (WaitHandle.WaitAny(waitHandles, 10000))
    {
      case 0:
        Debug.WriteLine("MmfHub.Cancel received CancelEventAck");
        break;
      case 1:
        Debug.WriteLine("MmfHub.Cancel received StopEvent");
        break;
      default:
        Debug.WriteLine("MmfHub.Cancel timout");
        break;
    }
  }

  /// <summary>
  /// The flag passed to EndWait marks the Aval as a result (false) or an error (true).
  /// </summary>
  private void OnResult(long seq, Aval res) => Apl.Executor.EndWait(seq, res, false);

  private void OnError(long seq, Aval error) => Apl.Executor.EndWait(seq, error, true);

  /// <summary>
  /// The payload is read as a string expression and run as an Apx task; its frame comes from A32
  /// for this sequence, and completion calls OnEndCallback.
  /// </summary>
  private void OnCallback(long callbackSequence, Aval callbackExpression)
  {
    string expression = callbackExpression.GetString();
    Apl.Executor.ExecCallback
    (
      expression,
      Who.Apx
    , new SiReasonFunc(_ => Apl.A32.GetApxFrame(callbackSequence))
    , () => OnEndCallback(callbackSequence)
    );
  }

  /// <summary>
  /// Runs when the callback task ends; asserts that the active task is Apx, then reports completion
  /// for the sequence to A32.
  /// </summary>
  private void OnEndCallback(long callbackSequence)
  {
    AplExecTask task = Apl.Executor.ActiveTask!;
    Log.Assert(task.Who == Who.Apx, $"Executor.OnEndCallback expected Who.Apx for task {task}");
    Apl.A32.OnDone(callbackSequence);
  }

  // MmfState functions with moveable memory that are safe to be called from managed code
  internal static MmfInit Init = Prim.BindMethod<MmfInit>("MmfInit", true, true);
  /// <summary>
  /// Each native entry point is bound by name once, when the static fields are first initialized;
  /// all but Init take BufferAddress.
  /// </summary>
  internal static MmfLock Lock = Prim.BindMethod<MmfLock>("MmfLock", true, true);
  internal static MmfUnlock Unlock = Prim.BindMethod<MmfUnlock>("MmfUnlock", true, true);
  internal static MmfGetState GetState = Prim.BindMethod<MmfGetState>("MmfGetState", true, true);
  internal static MmfSetState SetState = Prim.BindMethod<MmfSetState>("MmfSetState", true, true);
  internal static MmfGetSequence GetSequence = Prim.BindMethod<MmfGetSequence>("MmfGetSequence", true, true);
  internal static MmfSetSeqActQnumState SetSeqActQnumState = Prim.BindMethod<MmfSetSeqActQnumState>("MmfSetSeqActQnumState", true, true);
  internal static MmfSetSeqState SetSeqState = Prim.BindMethod<MmfSetSeqState>("MmfSetSeqState", true, true);

  /// <summary>
  /// Init returns the address of the mapped buffer, kept as BufferAddress.
  /// </summary>
  internal delegate long MmfInit(MemoryMappedFile mmf, int length);
  /// <summary>
  /// Lock and Unlock report success as bool; Send and Receive touch the buffer only when Lock
  /// returns true.
  /// </summary>
  internal delegate bool MmfLock(long buffer, int key);
  internal delegate bool MmfUnlock(long buffer, int key);

  // All must pass parms which can be marshalled to fixed addresses on both sides
  internal delegate MmfState MmfGetState(long buffer);
  internal delegate void MmfSetState(long buffer, MmfState state);
  internal delegate long MmfGetSequence(long buffer);
  internal delegate void MmfSetSeqActQnumState(long buffer, long sequence, CommandAction action, Q32 qnum, MmfState state);
  internal delegate void MmfSetSeqState(long buffer, long sequence, MmfState state);
}
