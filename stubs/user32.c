/* Stand-in for Windows' user32.dll, which is a host and not rebuilt: the hotkey calls of
   HotkeyControl, and FindHotKey, which plays the keyboard by finding who holds a hotkey's keys. */
#define MAX_HOTKEYS 256

static struct { void *hwnd; int id, modifiers, vk, used; } hotkeys[MAX_HOTKEYS];

static int find(int modifiers, int vk)
{
	for (int i = 0; i < MAX_HOTKEYS; i++)
		if (hotkeys[i].used && hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk)
			return i;
	return -1;
}

int RegisterHotKey(void *hwnd, int id, int modifiers, int vk)
{
	if (find(modifiers, vk) >= 0)
		return 0;
	for (int i = 0; i < MAX_HOTKEYS; i++)
		if (!hotkeys[i].used)
		{
			hotkeys[i].hwnd = hwnd, hotkeys[i].id = id, hotkeys[i].modifiers = modifiers, hotkeys[i].vk = vk, hotkeys[i].used = 1;
			return 1;
		}
	return 0;
}

int UnregisterHotKey(void *hwnd, int id)
{
	for (int i = 0; i < MAX_HOTKEYS; i++)
		if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
		{
			hotkeys[i].used = 0;
			return 1;
		}
	return 0;
}

/* The keyboard: the id of the hotkey that holds these keys, with its window, or -1. */
int FindHotKey(int modifiers, int vk, void **hwnd)
{
	int i = find(modifiers, vk);
	if (i < 0)
		return -1;
	*hwnd = hotkeys[i].hwnd;
	return hotkeys[i].id;
}
