/*
 * Holds one airport's name, IATA code, city, position and altitude; the constructor starts the
 * strings empty and the numbers at zero, and Dispose only calls an empty release method.
 */
using System;

internal class Airport : IDisposable
{
    public string name; //name
    public string iata; //iata-code
    public string city; //city
    public double latitude; //latitude-in
    public double longitude; //longitude-in
    /// <summary>
    /// As a short, the altitude can hold -32768 to 32767 only.
    /// </summary>
    public short altitude; //altitude

    public Airport() {
      name = "";
      iata = "";
      city = "";
      latitude = 0;
      longitude = 0;
      altitude = 0;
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
