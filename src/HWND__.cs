/// <summary>
/// The native window-handle struct that Module1.SelectHWND's signature points to.
/// </summary>
internal struct HWND__
{
	public int unused;
}
