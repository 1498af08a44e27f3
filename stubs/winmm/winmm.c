/*
 * Stand-in for winmm.dll's PlaySound (Windows multimedia), the only winmm call of zControls.
 * There is no sound device here: a call checks that the named file is a RIFF/WAVE file and
 * answers as PlaySound does (nonzero when it would play), without making a sound. When the
 * environment names a file in WINMM_LOG, each played file name is appended there.
 * Built by zControls/zControls.csproj with gcc as libwinmm.so; zControls.dll.config maps
 * winmm.dll to it.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SND_MEMORY    0x0004

int PlaySound(const char *sound, void *module, int flags)
{
	char header[12];
	FILE *file;
	const char *log;
	int isWave;

	(void)module;
	/* A null name stops the sound that is playing; nothing plays here. */
	if (sound == NULL)
		return 1;
	if (flags & SND_MEMORY)
		return 0;

	file = fopen(sound, "rb");
	if (file == NULL)
		return 0;
	isWave = fread(header, 1, sizeof header, file) == sizeof header
		&& memcmp(header, "RIFF", 4) == 0 && memcmp(header + 8, "WAVE", 4) == 0;
	fclose(file);
	if (!isWave)
		return 0;

	log = getenv("WINMM_LOG");
	if (log != NULL && (file = fopen(log, "a")) != NULL) {
		fprintf(file, "%s\n", sound);
		fclose(file);
	}
	return 1;
}
