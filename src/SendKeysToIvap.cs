using System;

using System.Runtime.InteropServices;
using System.Windows.Forms;


internal class SendKeysToIvap : IDisposable
{
  #region Functions for accessing the (air)winow
    [DllImport("USER32.DLL")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);
    [DllImport("USER32.DLL")]
    public static extern bool ShowWindow(IntPtr hWnd, int cmdShow);
    [DllImport("USER32.DLL")]
    public static extern IntPtr GetForegroundWindow();
    #endregion

    /// <summary>
    /// Static, so one window handle is shared by every instance of this class.
    /// </summary>
    static IntPtr IvapHandle; //window handle
    static IntPtr editHandle;

    private const int SW_RESTORE = 9; //restores a minimised window

    /// <summary>
    /// Brings IVAP's window forward, types the text and Enter into it, and gives the front back to
    /// the window that had it. With no IVAP window in front nothing is typed, since the keys would
    /// go to this program's own window and Enter would press Send again.
    /// </summary>
    public void SendMsg(string msg) {
      IntPtr front = GetForegroundWindow();
      IvapHandle = CCommon.IvapHWnd;
      ShowWindow(IvapHandle, SW_RESTORE);
      if (SetForegroundWindow(IvapHandle))
        SendKeys.SendWait(msg + "{ENTER}");
      SetForegroundWindow(front);
    }

    #region IDisposable Support
    private void ReleaseResources() {
    }

    protected virtual void Dispose(bool disposing) {
      if (disposing == true)
        this.ReleaseResources();

    }

    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable Support

}
