#!/bin/sh
# Builds the mpusbapi.dll stand-in (libmpusbapi.so) into each given folder (default: the program's build output).
set -e
cd "$(dirname "$0")"
[ $# -gt 0 ] || set -- ../../src/bin/Debug/net48
for out in "$@"; do
	mkdir -p "$out"
	gcc -shared -fPIC -O2 -Wall -o "$out/libmpusbapi.so" mpusbapi.c
done
