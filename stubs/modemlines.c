/*
 * Stand-in for the USB serial adapter's modem lines (DESIGN.md §2): an LD_PRELOAD library for
 * Mono's SerialPort on a pseudo-terminal. SerialPort.Open sets DTR/RTS with TIOCMGET/TIOCMSET,
 * which a pseudo-terminal refuses with ENOTTY ("Inappropriate ioctl for device"). This library
 * interposes ioctl(): when one of the four modem-line requests (TIOCMGET, TIOCMSET, TIOCMBIS,
 * TIOCMBIC) fails with ENOTTY, it reports success instead (TIOCMGET reads DTR, RTS, CTS, DSR
 * and CD as set). Every other call passes through unchanged.
 *
 * Build:  gcc -shared -fPIC -O2 -o stubs/modemlines.so stubs/modemlines.c -ldl
 * Load:   LD_PRELOAD=$PWD/stubs/modemlines.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int saved_errno = errno;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    if (!real_ioctl) {
        errno = ENOSYS;
        return -1;
    }

    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        errno = saved_errno;
        return 0;
    }
    return rc;
}
