/*
 * Gets the user name of a Windows session through the Terminal Services API. The query runs on the
 * first read of UserName and its result is cached for later reads.
 */
using System;
using System.Runtime.InteropServices;

namespace Calretec.ProductSelector.Core.Infrastructure;

public class WindowsSessionInformation
{
  private const int WTSUserName = 5; // identifier for user name
  private static readonly IntPtr WTS_CURRENT_SERVER_HANDLE = IntPtr.Zero; // identifier for current server

  private readonly int _sessionId;

  private bool _sessionInformationLoaded;
  private string _userName;

  public WindowsSessionInformation(
    int sessionId
   )
  {
    _sessionId = sessionId;
  }

  public string UserName
  {
    get
    {
      if (!_sessionInformationLoaded)
      {
        LoadSessionInformation();

        // Set whether or not the query worked, so the lookup runs at most once per instance.
        _sessionInformationLoaded = true;
      }

      return _userName;
    }
  }

  [DllImport("Wtsapi32.dll", EntryPoint = "WTSQuerySessionInformationW")]
  private static extern bool WTSQuerySessionInformationW(IntPtr hServer, int sessionId, int wtsInfoClass, out IntPtr ppBuffer, out IntPtr pBytesReturned);

  private void LoadSessionInformation()
  {
    _ = WTSQuerySessionInformationW(WTS_CURRENT_SERVER_HANDLE, _sessionId, WTSUserName, out IntPtr buffer
         , out _);

    // The returned buffer is read as a null-terminated UTF-16 string.
    _userName = Marshal.PtrToStringUni(buffer);
  }
}
