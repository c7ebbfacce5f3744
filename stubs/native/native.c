/* Stand-in for Windows' USER32.DLL and for the native helper FindWindow.dll, neither of which this
 * machine has: built by gcc under both names, it answers as a desktop with no IVAP window. Each
 * call writes one line with its arguments to standard error. */
#include <stdio.h>

static void *foreground;

void FindWindowFromProcess(int processId, void **resHwnd, void **editHwnd)
{
	*resHwnd = NULL;
	*editHwnd = NULL;
	fprintf(stderr, "FindWindowFromProcess(%d) gives no window\n", processId);
}

int SetForegroundWindow(void *hWnd)
{
	fprintf(stderr, "SetForegroundWindow(%p)\n", hWnd);
	foreground = hWnd;
	return hWnd != NULL;
}

void *GetForegroundWindow(void)
{
	fprintf(stderr, "GetForegroundWindow() gives %p\n", foreground);
	return foreground;
}

int ShowWindow(void *hWnd, int cmdShow)
{
	fprintf(stderr, "ShowWindow(%p, %d)\n", hWnd, cmdShow);
	return hWnd != NULL;
}
