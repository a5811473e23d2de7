/*
 * modemlines.c: part of the stand-in for the evaluation board, written from the program's callers.
 *
 * The DTR/RTS shim. The program opens its serial port with DtrEnable and RtsEnable set; Mono's
 * SerialPort then asks the port for its modem lines with ioctl TIOCMGET/TIOCMSET, which a
 * pseudo-terminal (the board's stand-in end) refuses with ENOTTY, so Open throws. Loaded with
 * LD_PRELOAD, this library wraps ioctl: every call goes to the real ioctl first, and only when
 * that call fails with ENOTTY and the request is TIOCMGET, TIOCMSET, TIOCMBIS or TIOCMBIC does
 * it answer from a modem-line word of its own, kept per file descriptor. Nothing else changes.
 *
 * The word of a descriptor starts with DTR and RTS raised (as a tty raises them on open) and
 * with CTS, DSR and CD asserted (the board is there). TIOCMSET/TIOCMBIS/TIOCMBIC change only the
 * lines the host drives (DTR, RTS); TIOCMGET returns the whole word.
 *
 * Build: gcc -shared -fPIC -O2 -Wall -o bin/modemlines.so modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>
#include <termios.h>

#define MODEM_MAX_FD 65536
#define MODEM_OUTPUT_LINES (TIOCM_DTR | TIOCM_RTS)
#define MODEM_INITIAL_WORD (TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR)

typedef int (*ioctl_fn)(int, unsigned long, ...);

static ioctl_fn real_ioctl_ptr;
/* Per-descriptor word; 0 means "not yet used", the stored value is word | MODEM_USED. */
static unsigned int modem_words[MODEM_MAX_FD];
#define MODEM_USED 0x80000000u

static ioctl_fn real_ioctl(void)
{
    ioctl_fn fn = __atomic_load_n(&real_ioctl_ptr, __ATOMIC_ACQUIRE);
    if (fn == NULL)
    {
        fn = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");
        __atomic_store_n(&real_ioctl_ptr, fn, __ATOMIC_RELEASE);
    }
    return fn;
}

static int is_modem_request(unsigned long request)
{
    return request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC;
}

static int emulate(int fd, unsigned long request, int *arg)
{
    unsigned int old;
    unsigned int word;
    unsigned int lines;

    if (arg == NULL)
    {
        errno = EFAULT;
        return -1;
    }
    old = __atomic_load_n(&modem_words[fd], __ATOMIC_ACQUIRE);
    for (;;)
    {
        word = (old & MODEM_USED) ? (old & ~MODEM_USED) : MODEM_INITIAL_WORD;
        if (request == TIOCMGET)
        {
            *arg = (int)word;
            return 0;
        }
        lines = (unsigned int)*arg & MODEM_OUTPUT_LINES;
        if (request == TIOCMSET)
        {
            word = (word & ~MODEM_OUTPUT_LINES) | lines;
        }
        else if (request == TIOCMBIS)
        {
            word |= lines;
        }
        else
        {
            word &= ~lines;
        }
        if (__atomic_compare_exchange_n(&modem_words[fd], &old, word | MODEM_USED, 0,
                                        __ATOMIC_ACQ_REL, __ATOMIC_ACQUIRE))
        {
            return 0;
        }
    }
}

int ioctl(int fd, unsigned long request, ...)
{
    va_list ap;
    void *arg;
    int result;
    int saved_errno;
    ioctl_fn fn;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    fn = real_ioctl();
    if (fn == NULL)
    {
        errno = ENOSYS;
        return -1;
    }
    saved_errno = errno;
    result = fn(fd, request, arg);
    if (result == -1 && errno == ENOTTY && is_modem_request(request) && fd >= 0 && fd < MODEM_MAX_FD)
    {
        errno = saved_errno;
        result = emulate(fd, request, (int *)arg);
    }
    return result;
}
