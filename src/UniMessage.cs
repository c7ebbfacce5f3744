/*
 * A radio message for one flight phase, holding its type, a structure string and up to ten UniData
 * references in slot order.
 */
using System;

internal class UniMessage : IDisposable
{
    public MessageType messageType;
    public string structure;
    public UniData[] dataList;

    public UniMessage(MessageType newMessageType) {
      messageType = newMessageType;
      structure = "";
      dataList = new UniData[10];
    }

    #region IDisposable Support
    private void ReleaseResources() {
    }

    protected virtual void Dispose(bool disposing){
      if (disposing == true)
        this.ReleaseResources();
    }

    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable Support

    public void setStructure(string newStructure) {
      structure = newStructure;
    }


    public string getStructure() {
      return "";
    }

    /// <summary>
    /// Copies the references into the fixed ten slots starting at index 0; more than ten entries
    /// makes CopyTo throw, and a shorter list leaves the later slots as they were.
    /// </summary>
    public void setDataList(UniData[] newDataList) {
      newDataList.CopyTo(dataList, 0);
    }

}
