/* Stand-in for the Windows system entry points the code imports (gdi32, user32, kernel32, mpr), each doing its work with Linux calls. */
#include <mntent.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/statvfs.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define OBJ_FONT 6
#define ERROR_MORE_DATA 234
#define ERROR_BAD_DEVICE 1200
#define ERROR_NOT_CONNECTED 2250
#define MAX_DCS 64

/* gdi32: the font selected into each device context (the only objects the code selects are fonts). */
static struct { void *dc; void *font; } selected[MAX_DCS];

void *SelectObject(void *dc, void *object)
{
	int i, free_slot = -1;
	void *previous;

	if (dc == NULL)
		return NULL;
	for (i = 0; i < MAX_DCS; i++) {
		if (selected[i].dc == dc)
			break;
		if (selected[i].dc == NULL && free_slot < 0)
			free_slot = i;
	}
	if (i == MAX_DCS) {
		if (free_slot < 0)
			return NULL;
		i = free_slot;
		selected[i].dc = dc;
	}
	previous = selected[i].font;
	selected[i].font = object;
	return previous;
}

void *GetCurrentObject(void *dc, unsigned int type)
{
	int i;

	for (i = 0; i < MAX_DCS && dc != NULL && type == OBJ_FONT; i++)
		if (selected[i].dc == dc)
			return selected[i].font;
	return NULL;
}

/* user32: the key's state now, from the X server's keymap (0x8000 while it is down). */
short GetAsyncKeyState(int virtual_key)
{
	static Display *display;
	KeySym keysyms[2] = { NoSymbol, NoSymbol };
	char keys[32];
	int i;

	if (virtual_key == 0x10) {
		keysyms[0] = XK_Shift_L; keysyms[1] = XK_Shift_R;
	} else if (virtual_key == 0x11) {
		keysyms[0] = XK_Control_L; keysyms[1] = XK_Control_R;
	} else if (virtual_key == 0x12) {
		keysyms[0] = XK_Alt_L; keysyms[1] = XK_Alt_R;
	} else if ((virtual_key >= '0' && virtual_key <= '9') || (virtual_key >= 'A' && virtual_key <= 'Z')) {
		keysyms[0] = virtual_key;
	}
	if (display == NULL)
		display = XOpenDisplay(NULL);
	if (display == NULL || keysyms[0] == NoSymbol)
		return 0;
	XQueryKeymap(display, keys);
	for (i = 0; i < 2 && keysyms[i] != NoSymbol; i++) {
		KeyCode code = XKeysymToKeycode(display, keysyms[i]);
		if (code != 0 && (keys[code / 8] & (1 << (code % 8))))
			return (short) 0x8000;
	}
	return 0;
}

/* kernel32: a hard link new_name to the existing file. */
int CreateHardLink(const char *new_name, const char *existing_name, void *security_attributes)
{
	return link(existing_name, new_name) == 0;
}

/* kernel32: bytes free for the caller, in total, and free in total on the volume holding the directory. */
int GetDiskFreeSpaceEx(const char *directory, uint64_t *free_to_caller, uint64_t *total, uint64_t *total_free)
{
	struct statvfs volume;

	if (statvfs(directory, &volume) != 0)
		return 0;
	if (free_to_caller != NULL)
		*free_to_caller = (uint64_t) volume.f_bavail * volume.f_frsize;
	if (total != NULL)
		*total = (uint64_t) volume.f_blocks * volume.f_frsize;
	if (total_free != NULL)
		*total_free = (uint64_t) volume.f_bfree * volume.f_frsize;
	return 1;
}

/* mpr: the network share (as \\server\share) mounted at the local name, from the mount table (SMB //server/share or NFS server:/path). */
unsigned int WNetGetConnection(const char *local_name, char *remote_name, int *length)
{
	FILE *mounts = setmntent("/proc/self/mounts", "r");
	struct mntent *mount;
	unsigned int result = ERROR_BAD_DEVICE;
	char unc[4096], *p;

	while (mounts != NULL && (mount = getmntent(mounts)) != NULL) {
		if (strcmp(mount->mnt_dir, local_name) != 0)
			continue;
		result = ERROR_NOT_CONNECTED;
		if (strncmp(mount->mnt_fsname, "//", 2) == 0)
			snprintf(unc, sizeof unc, "%s", mount->mnt_fsname);
		else if ((p = strstr(mount->mnt_fsname, ":/")) != NULL)
			snprintf(unc, sizeof unc, "//%.*s%s", (int) (p - mount->mnt_fsname), mount->mnt_fsname, p + 1);
		else
			continue;
		for (p = unc; *p != '\0'; p++)
			if (*p == '/')
				*p = '\\';
		if (*length < (int) strlen(unc) + 1) {
			*length = (int) strlen(unc) + 1;
			result = ERROR_MORE_DATA;
		} else {
			strcpy(remote_name, unc);
			result = 0;
		}
	}
	if (mounts != NULL)
		endmntent(mounts);
	return result;
}
