#!/usr/bin/env bash
# Builds the stand-ins and the program, then runs the tests under Xvfb (its own one when DISPLAY is unset),
# with the pty shim preloaded so Mono's SerialPort opens the simulator's pty.
set -e
cd "$(dirname "$0")/.."
stubs/build.sh
if [ -z "$DISPLAY" ]; then
	Xvfb :${XVFB_DISPLAY:-99} -screen 0 1280x1024x24 >/dev/null 2>&1 &
	trap "kill $!" EXIT
	export DISPLAY=:${XVFB_DISPLAY:-99}
fi
# The unit's Ethernet address (the UUT simulator's: this machine) and this PC's own address on the unit's link
export UUT_IP=${UUT_IP:-127.0.0.1} ATP_PC_IP=${ATP_PC_IP:-$(hostname -I | cut -d' ' -f1)}
LD_PRELOAD=$PWD/stubs/pty_shim/pty_shim.so dotnet test tests/ATP.Tests "$@"
