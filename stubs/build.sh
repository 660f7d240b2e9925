#!/usr/bin/env bash
# Builds the stand-ins under stubs/: the pty shim (gcc, when absent or older than its source) and the UUT simulator
# (dotnet, run with mono).
set -e
cd "$(dirname "$0")"
[ pty_shim/pty_shim.so -nt pty_shim/pty_shim.c ] || gcc -shared -fPIC -O2 -o pty_shim/pty_shim.so pty_shim/pty_shim.c -ldl
dotnet build UUT_Simulator -v q -nologo "-clp:ErrorsOnly;NoSummary"
mpusbapi/build.sh ../../src/bin/Debug/net48 ../../tests/ATP.Tests/bin/Debug/net48
