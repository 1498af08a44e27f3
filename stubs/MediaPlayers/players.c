/*
 * Stand-ins for the media players that the media-player plug-ins drive: Winamp,
 * Windows Media Player and FrodoPlayer are Windows programs that can't run here. Built three
 * times from this file, as winamp, wmplayer and frodoplayer (the program's name picks the
 * player; the plug-ins find Winamp and WMP by process name). Each makes one window with the
 * user32 stand-in (stubs/user32), keeps a play state (0 stopped, 1 playing, 3 paused, as the
 * players answer), answers the plug-ins' messages and prints each state change:
 *   winamp       process "winamp"; WM_USER lParam 104 (IPC_ISPLAYING) answers the state;
 *                WM_COMMAND 40045 play, 40046 pause/unpause, 40047 stop.
 *   wmplayer     process "wmplayer"; WM_COMMAND 0x4978 play/pause toggle, 0x4979 stop; writes
 *                its state to <temp>/WMPStat.xml, as WMP's status plug-in does, and removes
 *                the file when it ends.
 *   frodoplayer  window titled FPPLUG-PHOCO (FrodoPlayer's plug-in window); 3072 answers the
 *                state, 3073 pause, 3074 resume.
 * Every player starts stopped and runs until it is ended (Ctrl+C or kill).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef intptr_t (*WNDPROC)(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam);
intptr_t StandInCreateWindow(const char *className, const char *title, WNDPROC proc);
void StandInRunWindow(void);

enum { STOPPED = 0, PLAYING = 1, PAUSED = 3 };
enum { WM_USER = 0x0400, WM_COMMAND = 0x0111 };

static int state = STOPPED;
static const char *name;

static void set_state(int s)
{
	static const char *names[] = { "stopped", "playing", "", "paused" };
	state = s;
	printf("%s: %s\n", name, names[s]);
	fflush(stdout);
}

static intptr_t winamp(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
	if (msg == WM_USER && lParam == 104) return state;
	if (msg == WM_COMMAND && wParam == 40045) set_state(PLAYING);
	if (msg == WM_COMMAND && wParam == 40046 && state != STOPPED) set_state(state == PLAYING ? PAUSED : PLAYING);
	if (msg == WM_COMMAND && wParam == 40047) set_state(STOPPED);
	return 0;
}

static char wmp_status[300];

static void remove_wmp_status(void)
{
	remove(wmp_status);
}

static void write_wmp_status(void)
{
	static const char *texts[] = { "Stopped", "Playing", "", "Pausing" };
	const char *tmp = getenv("TMPDIR");
	if (!tmp || !*tmp) tmp = getenv("TMP");
	if (!tmp || !*tmp) tmp = getenv("TEMP");
	snprintf(wmp_status, sizeof wmp_status, "%s/WMPStat.xml", tmp && *tmp ? tmp : "/tmp");
	FILE *f = fopen(wmp_status, "w");
	if (!f) return;
	fprintf(f, "<WMP><WMPState>%s</WMPState></WMP>\n", texts[state]);
	fclose(f);
}

static intptr_t wmplayer(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
	if (msg == WM_COMMAND && wParam == 0x4978) set_state(state == PLAYING ? PAUSED : PLAYING);
	if (msg == WM_COMMAND && wParam == 0x4979) set_state(STOPPED);
	write_wmp_status();
	return 0;
}

static intptr_t frodoplayer(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
	if (msg == 3072) return state;
	if (msg == 3073) set_state(PAUSED);
	if (msg == 3074) set_state(PLAYING);
	return 0;
}

int main(int argc, char **argv)
{
	const char *slash = strrchr(argv[0], '/');
	intptr_t hwnd = 0;
	name = slash ? slash + 1 : argv[0];
	if (!strcmp(name, "winamp")) hwnd = StandInCreateWindow("Winamp v1.x", "Winamp", winamp);
	else if (!strcmp(name, "wmplayer")) { hwnd = StandInCreateWindow("WMPlayerApp", "Windows Media Player", wmplayer); write_wmp_status(); atexit(remove_wmp_status); }
	else if (!strcmp(name, "frodoplayer")) hwnd = StandInCreateWindow("FPPLUG", "FPPLUG-PHOCO", frodoplayer);
	if (!hwnd)
	{
		fprintf(stderr, "%s: no window (the program must be named winamp, wmplayer or frodoplayer)\n", name);
		return 1;
	}
	set_state(STOPPED);
	StandInRunWindow();
	return 0;
}
