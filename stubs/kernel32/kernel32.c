/*
 * Stand-in for the Windows console calls (kernel32.dll) that FormMain makes at start, so the
 * program runs under Mono on Linux. The app.config maps kernel32.dll to the library built from
 * this file. The standard handles are descriptors 0, 1 and 2; the process's terminal, if it has
 * one, is its console.
 */
#include <stdint.h>
#include <sys/stat.h>
#include <unistd.h>

/* STD_INPUT_HANDLE, STD_OUTPUT_HANDLE and STD_ERROR_HANDLE are -10, -11 and -12. */
static int descriptor(uint32_t std_handle)
{
    switch ((int32_t)std_handle) {
    case -10: return 0;
    case -11: return 1;
    case -12: return 2;
    default: return -1;
    }
}

/* INVALID_HANDLE_VALUE (-1) for an unknown handle id. */
intptr_t GetStdHandle(uint32_t std_handle)
{
    return descriptor(std_handle);
}

/* Points the standard descriptor at the given one. */
int SetStdHandle(uint32_t std_handle, intptr_t handle)
{
    int fd = descriptor(std_handle);
    if (fd < 0 || handle < 0)
        return 0;
    return fd == handle || dup2((int)handle, fd) >= 0;
}

/* FILE_TYPE_UNKNOWN 0, FILE_TYPE_DISK 1, FILE_TYPE_CHAR 2, FILE_TYPE_PIPE 3. */
uint32_t GetFileType(intptr_t handle)
{
    struct stat st;
    if (handle < 0 || fstat((int)handle, &st) != 0)
        return 0;
    if (S_ISREG(st.st_mode))
        return 1;
    if (S_ISCHR(st.st_mode))
        return 2;
    if (S_ISFIFO(st.st_mode) || S_ISSOCK(st.st_mode))
        return 3;
    return 0;
}

/* Attaching succeeds when the process already has a terminal. */
int AttachConsole(int process_id)
{
    (void)process_id;
    return isatty(0) || isatty(1) || isatty(2);
}

/* The process keeps the terminal it was started from. */
int AllocConsole(void)
{
    return 1;
}

int FreeConsole(void)
{
    return 1;
}
