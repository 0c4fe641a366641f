/* Stand-in for the Windows user32 calls that ResolutionInit makes: one window, whose style and
   rectangle are kept here. GetWindowRect reads the rectangle back. */
#include <stdint.h>

typedef struct { int left, top, right, bottom; } RECT;

static intptr_t style;
static RECT window;

void *GetForegroundWindow(void) { return (void *)1; }

intptr_t SetWindowLong(void *hwnd, int index, int value)
{
	intptr_t old = style;
	if (index == -16)
		style = value;
	return old;
}

int SetWindowPos(void *hwnd, int insertAfter, int x, int y, int cx, int cy, unsigned flags)
{
	window.left = x;
	window.top = y;
	window.right = x + cx;
	window.bottom = y + cy;
	return 1;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
	*rect = window;
	return 1;
}
