/*
 * Loads one shared factory object from a separate integration assembly and initializes it with the
 * caller's context on every request. The first LoadFactory call makes the attempt inside a lock
 * with a double-checked flag. If no instance was created, it throws InvalidOperationException
 * carrying the failure message and any captured error. GetFactory wraps LoadFactory and, when an
 * instance exists, retries Initialize after an exception.
 */
using System;

internal abstract partial class IntegrationFactory
{
  private const string IntegrationAssemblyName = "SpreadsheetGear.Windows.Forms.Integration";
  internal const string IntegrationLoadError = "Unable to load SpreadsheetGear.Windows.Forms.Integration.dll which contains Windows Forms and WPF integration capabilities.";
  private const string FactoryTypeName = "SG.Windows.Forms.Integration.FactoryImpl";
  private const int LastLoadMode = 2;

  private static bool loadAttempted;
  private static IntegrationFactory instance = null;
  private static string loadFailureMessage = "Unable to load SpreadsheetGear.Windows.Forms.Integration.dll which contains Windows Forms and WPF integration capabilities.";

  protected IntegrationFactory()
  {
  }

  internal abstract object WrapControl(object control);

  internal abstract object UnwrapControl(object control);

  internal abstract 鄀 GetHost(object control);

  internal abstract void Initialize(爂 context);

  internal abstract ㅥ CreateView(㒆 source);

  internal abstract bool IsSupported(object control);

  internal abstract ㅥ CreateEditor(ᡐ owner, object control, 㴪 options, string text, bool flag, out string message);

  internal void Create(ㆾ source, bool flag, out 廣 result, out object state)
  {
    늬(source, flag, null, out result, out state);
  }

  internal static IntegrationFactory LoadFactory(爂 context)
  {
    Exception error = null;
    if (!loadAttempted)
    {
      lock (loadFailureMessage)
      {
        if (!loadAttempted)
        {
          try
          {
            // Tries modes 0, 1 and 2 in turn and stops at the first that yields an instance. The
            // error is passed by ref so the helper can record a failure.
            for (int mode = 0; mode <= LastLoadMode && instance == null; mode++)
            {
              instance = __n79b4c289d0be937d5d0bc948<IntegrationFactory>.__nd3d5aef8d9089b9a45e08a37(IntegrationAssemblyName, FactoryTypeName, (__n566b823c79b794cab1345857)mode, ref error);
            }
          }
          finally
          {
            // Runs in finally, so a throwing attempt still marks loading as done and it is never
            // retried. Later calls with no instance throw without the error detail.
            loadAttempted = true;
          }
        }
      }
    }

    if (instance == null)
    {
      string message = loadFailureMessage;
      if (error != null)
      {
        message = string.Concat(message, "\r\n\r\n", error.ToString());
      }
      throw new InvalidOperationException(message);
    }

    // Runs on every call, not only after the first load.
    instance.Initialize(context);
    return instance;
  }

  internal static IntegrationFactory GetFactory(爂 context)
  {
    try
    {
      return LoadFactory(context);
    }
    catch (Exception ex)
    {
      if (instance == null)
      {
        throw new InvalidOperationException(loadFailureMessage + "\r\n\r\n" + ex.ToString());
      }
      instance.Initialize(context);
      return instance;
    }
  }
}
