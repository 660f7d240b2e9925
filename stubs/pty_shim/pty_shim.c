/* Stand-in for the modem lines of a real serial port (RS-232 DTR/RTS/CTS/DSR/CD).
 * The UUT's stand-in sits on a pty made by socat; a pty has no modem lines, so the
 * ioctls Mono's SerialPort.Open makes (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC) fail with
 * ENOTTY and Open throws "Inappropriate ioctl for device" (mono/mono#21203).
 * Preloaded (LD_PRELOAD=.../pty_shim.so), it makes those calls succeed where they
 * fail with ENOTTY, as on a port with DSR/CTS/CD up. Built by stubs/build.sh:
 *   gcc -shared -fPIC -O2 -o pty_shim.so pty_shim.c -ldl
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
	int rc;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	rc = real_ioctl(fd, request, arg);
	if (rc == -1 && errno == ENOTTY) {
		switch (request) {
		case TIOCMGET:
			*(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
			return 0;
		case TIOCMSET:
		case TIOCMBIS:
		case TIOCMBIC:
			return 0;
		}
	}
	return rc;
}
