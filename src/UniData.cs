/*
 * One named value a message can show: its DataName, its update kind and its text, which starts
 * empty; several messages can hold this same object, so a single assignment reaches all of them.
 */
using System;

internal class UniData : IDisposable
{
    public DataName name;
    public DataUpdate update;
    public string value;

    public UniData(DataName newName, DataUpdate newUpdate) {
      name = newName;
      update = newUpdate;
      value = "";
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
