/*
 * Stand-in shim, not part of the program: an LD_PRELOAD wrapper around ioctl(2) so that Mono's
 * SerialPort can open a pseudo-terminal, such as the one the reader stand-in creates. A pty has
 * no modem lines, so TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC fail there with ENOTTY; this
 * wrapper then keeps the line bits per descriptor and answers as a serial line would. Every
 * other call goes to the real ioctl unchanged.
 *
 * Build: gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;
    int *bits;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == 0 || errno != ENOTTY || fd < 0 || fd >= 1024)
        return result;

    bits = (int *)arg;
    switch (request) {
    case TIOCMGET:
        /* The far end is always there: carrier, DSR and CTS stay up. */
        *bits = lines[fd] | TIOCM_CAR | TIOCM_DSR | TIOCM_CTS;
        return 0;
    case TIOCMSET:
        lines[fd] = *bits & (TIOCM_DTR | TIOCM_RTS);
        return 0;
    case TIOCMBIS:
        lines[fd] |= *bits & (TIOCM_DTR | TIOCM_RTS);
        return 0;
    case TIOCMBIC:
        lines[fd] &= ~*bits;
        return 0;
    }
    return result;
}
