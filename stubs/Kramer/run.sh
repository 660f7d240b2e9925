#!/bin/sh
# Starts the Kramer 840Hxl stand-in on a new pty pair: the program opens PORT (default /tmp/kramer),
# the stand-in its other end PORT-dev. The console (stdin) changes the generator's state.
# Usage: stubs/Kramer/run.sh [PORT] [EDID_FILE]
PORT=${1:-/tmp/kramer}
socat pty,raw,echo=0,link="$PORT" pty,raw,echo=0,link="$PORT-dev" &
SOCAT=$!
trap 'kill $SOCAT' EXIT INT TERM
while [ ! -e "$PORT-dev" ]; do sleep 0.1; done
python3 "$(dirname "$0")/kramer_840hxl.py" "$PORT-dev" $2
