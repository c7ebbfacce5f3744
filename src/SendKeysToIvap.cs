using System;

using System.Runtime.InteropServices;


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
