/*
 * Stand-in for the user32.dll and kernel32.dll entries that the Win32 declarations
 * (ProcessHelperTools) and VelmeLixWizard's ForegroundWindow call. There is no Windows desktop here;
 * Mono maps user32.dll and kernel32.dll to this library (dllmap in <assembly>.dll.config).
 *
 * A window is a record shared between processes in the folder <temp>/user32-windows: the file
 * <hwnd> holds the owner's pid, the window class and the title; its time of change is the
 * window's place in the Z order (newest = topmost); the socket <hwnd>.sock delivers the window's
 * messages to its owner. A program makes a window with StandInCreateWindow and answers its
 * messages in StandInRunWindow (the stand-in media players in stubs/MediaPlayers do so).
 * Stand-in windows are never minimized and have no input queues. The foreground window is the
 * topmost window of the X display when there is one, as WinForms windows live there.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <sys/un.h>
#include <unistd.h>

typedef intptr_t (*WNDPROC)(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam);

struct request { int32_t msg; int64_t wParam; int64_t lParam; };

static char windows_dir[200];
static intptr_t own_window;
static WNDPROC own_proc;
static int own_socket;

static const char *dir(void)
{
	const char *tmp = getenv("TMPDIR");
	if (!tmp || !*tmp) tmp = getenv("TMP");
	if (!tmp || !*tmp) tmp = getenv("TEMP");
	if (!tmp || !*tmp) tmp = "/tmp";
	snprintf(windows_dir, sizeof windows_dir, "%s/user32-windows", tmp);
	mkdir(windows_dir, 0777);
	return windows_dir;
}

static void window_path(char *buf, size_t size, intptr_t hwnd, const char *suffix)
{
	snprintf(buf, size, "%s/%ld%s", dir(), (long)hwnd, suffix);
}

/* Reads a window's record; 0 when the window does not exist or its owner has gone (then the
   record is removed). */
static int read_window(intptr_t hwnd, int *pid, char *cls, char *title, struct timespec *z)
{
	char path[300], line[3][256];
	struct stat st;
	window_path(path, sizeof path, hwnd, "");
	FILE *f = fopen(path, "r");
	if (!f) return 0;
	int n = 0;
	while (n < 3 && fgets(line[n], sizeof line[n], f)) { line[n][strcspn(line[n], "\n")] = 0; n++; }
	fstat(fileno(f), &st);
	fclose(f);
	if (n < 3) return 0;
	*pid = atoi(line[0]);
	if (kill(*pid, 0) != 0 && errno == ESRCH)
	{
		unlink(path);
		window_path(path, sizeof path, hwnd, ".sock");
		unlink(path);
		return 0;
	}
	if (cls) strcpy(cls, line[1]);
	if (title) strcpy(title, line[2]);
	if (z) *z = st.st_mtim;
	return 1;
}

/* The topmost window whose class and title match; NULL matches any. */
static intptr_t find_window(const char *cls, const char *title)
{
	intptr_t found = 0;
	struct timespec top = { 0, 0 }, z;
	char c[256], t[256];
	int pid;
	DIR *d = opendir(dir());
	struct dirent *e;
	while (d && (e = readdir(d)))
	{
		char *end;
		long hwnd = strtol(e->d_name, &end, 10);
		if (*end || hwnd <= 0 || !read_window(hwnd, &pid, c, t, &z)) continue;
		if ((cls && strcmp(cls, c)) || (title && strcmp(title, t))) continue;
		if (!found || z.tv_sec > top.tv_sec || (z.tv_sec == top.tv_sec && z.tv_nsec > top.tv_nsec))
		{
			found = hwnd;
			top = z;
		}
	}
	if (d) closedir(d);
	return found;
}

static char *utf8(const uint16_t *s, char *buf, size_t size)
{
	size_t n = 0;
	if (!s) return NULL;
	for (; *s && n + 4 < size; s++)
	{
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
		if (c < 0x80) buf[n++] = c;
		else if (c < 0x800) { buf[n++] = 0xC0 | c >> 6; buf[n++] = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { buf[n++] = 0xE0 | c >> 12; buf[n++] = 0x80 | (c >> 6 & 0x3F); buf[n++] = 0x80 | (c & 0x3F); }
		else { buf[n++] = 0xF0 | c >> 18; buf[n++] = 0x80 | (c >> 12 & 0x3F); buf[n++] = 0x80 | (c >> 6 & 0x3F); buf[n++] = 0x80 | (c & 0x3F); }
	}
	buf[n] = 0;
	return buf;
}

/* Mono gives every process the MainWindowTitle "null" (a process without a main window title),
   so the title "null" is taken as no title, as FindWindow(NULL, NULL) on Windows: any window. */
intptr_t FindWindowW(const uint16_t *className, const uint16_t *windowName)
{
	char cls[256], title[256];
	const char *t = utf8(windowName, title, sizeof title);
	if (t && !strcmp(t, "null")) t = NULL;
	return find_window(utf8(className, cls, sizeof cls), t);
}

intptr_t SendMessageW(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
	struct sockaddr_un addr = { .sun_family = AF_UNIX };
	struct request req = { msg, wParam, lParam };
	int64_t reply = 0;
	window_path(addr.sun_path, sizeof addr.sun_path, hwnd, ".sock");
	int s = socket(AF_UNIX, SOCK_STREAM, 0);
	if (connect(s, (struct sockaddr *)&addr, sizeof addr) != 0
		|| write(s, &req, sizeof req) != sizeof req
		|| read(s, &reply, sizeof reply) != sizeof reply)
		reply = 0;
	close(s);
	return reply;
}

/* The part of Xlib that GetForegroundWindow uses, loaded when it is first called. */
typedef struct
{
	int x, y, width, height, border_width, depth;
	void *visual;
	unsigned long root;
	int class, bit_gravity, win_gravity, backing_store;
	unsigned long backing_planes, backing_pixel;
	int save_under;
	unsigned long colormap;
	int map_installed, map_state;
	long all_event_masks, your_event_mask, do_not_propagate_mask;
	int override_redirect;
	void *screen;
} XWindowAttributes;

static intptr_t x_foreground_window(void)
{
	static void *x11;
	static void *(*open_display)(const char *);
	static int (*close_display)(void *), (*query_tree)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
	static int (*get_attributes)(void *, unsigned long, XWindowAttributes *), (*x_free)(void *);
	static unsigned long (*root_window)(void *);
	if (!x11 && (x11 = dlopen("libX11.so.6", RTLD_NOW)))
	{
		open_display = dlsym(x11, "XOpenDisplay");
		close_display = dlsym(x11, "XCloseDisplay");
		query_tree = dlsym(x11, "XQueryTree");
		get_attributes = dlsym(x11, "XGetWindowAttributes");
		x_free = dlsym(x11, "XFree");
		root_window = dlsym(x11, "XDefaultRootWindow");
	}
	void *display = x11 && getenv("DISPLAY") ? open_display(NULL) : NULL;
	if (!display) return 0;
	unsigned long root, parent, *children = NULL, *inner = NULL, found = 0;
	unsigned int n = 0, m = 0;
	XWindowAttributes attributes;
	query_tree(display, root_window(display), &root, &parent, &children, &n);
	while (n > 0 && !found)
	{
		n--;
		if (get_attributes(display, children[n], &attributes) && attributes.map_state == 2 /* IsViewable */)
			found = children[n];
	}
	/* Mono's WinForms makes each window's client area a child window and uses it as the handle. */
	if (found && query_tree(display, found, &root, &parent, &inner, &m) && m > 0)
		found = inner[m - 1];
	if (children) x_free(children);
	if (inner) x_free(inner);
	close_display(display);
	return found;
}

/* The topmost window of the X display the program shows its windows on (where WinForms windows
   are); without a display or a window on it, the topmost stand-in window. */
intptr_t GetForegroundWindow(void)
{
	intptr_t x = x_foreground_window();
	return x ? x : find_window(NULL, NULL);
}

int SetForegroundWindow(intptr_t hwnd)
{
	char path[300];
	window_path(path, sizeof path, hwnd, "");
	return utimensat(AT_FDCWD, path, NULL, 0) == 0;
}

int BringWindowToTop(intptr_t hwnd)
{
	return SetForegroundWindow(hwnd);
}

/* The focus follows the foreground window; answers the window that had it. */
intptr_t SetFocus(intptr_t hwnd)
{
	intptr_t previous = GetForegroundWindow();
	SetForegroundWindow(hwnd);
	return previous;
}

int IsIconic(intptr_t hwnd)
{
	return 0;
}

int ShowWindow(intptr_t hwnd, int cmdShow)
{
	int pid;
	return read_window(hwnd, &pid, NULL, NULL, NULL);
}

/* A stand-in window belongs to its owner's main thread, whose id is the pid. */
int GetWindowThreadProcessId(intptr_t hwnd, int *processId)
{
	int pid = 0;
	if (!read_window(hwnd, &pid, NULL, NULL, NULL)) return 0;
	if (processId) *processId = pid;
	return pid;
}

int AttachThreadInput(int attach, int attachTo, int doAttach)
{
	return 1;
}

int GetCurrentThreadId(void)
{
	return syscall(SYS_gettid);
}

static void remove_window(void)
{
	char path[300];
	window_path(path, sizeof path, own_window, "");
	unlink(path);
	window_path(path, sizeof path, own_window, ".sock");
	unlink(path);
}

static void on_signal(int sig)
{
	exit(0);
}

/* Makes this process's window (one per process), on top of the others; 0 on failure. */
intptr_t StandInCreateWindow(const char *className, const char *title, WNDPROC proc)
{
	struct sockaddr_un addr = { .sun_family = AF_UNIX };
	char path[300];
	own_window = (intptr_t)getpid() * 16 + 1;
	own_proc = proc;
	window_path(addr.sun_path, sizeof addr.sun_path, own_window, ".sock");
	unlink(addr.sun_path);
	own_socket = socket(AF_UNIX, SOCK_STREAM, 0);
	if (bind(own_socket, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(own_socket, 8) != 0) return 0;
	atexit(remove_window);
	signal(SIGINT, on_signal);
	signal(SIGTERM, on_signal);
	signal(SIGHUP, on_signal);
	signal(SIGPIPE, SIG_IGN);
	window_path(path, sizeof path, own_window, "");
	FILE *f = fopen(path, "w");
	if (!f) return 0;
	fprintf(f, "%d\n%s\n%s\n", getpid(), className, title);
	fclose(f);
	return own_window;
}

/* Answers the messages sent to the window until the process is ended. */
void StandInRunWindow(void)
{
	struct request req;
	for (;;)
	{
		int c = accept(own_socket, NULL, NULL);
		if (c < 0) continue;
		if (read(c, &req, sizeof req) == sizeof req)
		{
			int64_t reply = own_proc(own_window, req.msg, req.wParam, req.lParam);
			write(c, &reply, sizeof reply);
		}
		close(c);
	}
}
