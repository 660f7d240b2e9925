#!/usr/bin/env bash
# Starts the program with its stand-ins: socat's raw pty pair (the program's end: $UUT_PORT, default /dev/ttyUSB0),
# the program (src/bin/Debug/net48/ATP.exe, built first if it is missing) under mono in the background with the pty
# shim preloaded (its output in /tmp/atp.log), and the UUT simulator in the foreground: type its bench commands here
# ("help"); Ctrl-D ends all. With the program running the simulator also connects as the unit to its TCP server
# ($UUT_TCP, default 127.0.0.1:8005).
set -e
cd "$(dirname "$0")/.."
PORT=${UUT_PORT:-/dev/ttyUSB0}
SIM_END=${UUT_SIM_END:-/tmp/uut-sim}
# The unit's Ethernet address (the UUT simulator's: this machine) and this PC's own address on the unit's link
export UUT_IP=${UUT_IP:-127.0.0.1} ATP_PC_IP=${ATP_PC_IP:-$(hostname -I | cut -d' ' -f1)}
stubs/build.sh
[ -f src/bin/Debug/net48/ATP.exe ] || dotnet build src -v q -nologo >/dev/null || true
rm -f "$PORT" "$SIM_END"
socat pty,raw,echo=0,link="$PORT" pty,raw,echo=0,link="$SIM_END" &
pids=$!
trap 'kill $pids 2>/dev/null' EXIT
while [ ! -e "$PORT" ] || [ ! -e "$SIM_END" ]; do sleep 0.1; done
if [ -f src/bin/Debug/net48/ATP.exe ]; then
	LD_PRELOAD=$PWD/stubs/pty_shim/pty_shim.so mono src/bin/Debug/net48/ATP.exe >"${ATP_LOG:-/tmp/atp.log}" 2>&1 &
	pids="$pids $!"
	export UUT_TCP=${UUT_TCP-127.0.0.1:8005}
else
	echo "src/bin/Debug/net48/ATP.exe did not build: only the UUT simulator runs (program's end: $PORT)"
fi
mono stubs/UUT_Simulator/bin/Debug/net48/UUT_Simulator.exe "$SIM_END"
