#!/usr/bin/env bash
# Builds the program and the stand-ins, starts the device stand-in on UDP 127.0.0.1:24222 and on
# the serial line /dev/ttyUSB90 (a socat pty pair), runs the program, and stops them after it.
set -e
cd "$(dirname "$0")"
dotnet build FMUTestUtility.sln -nologo -v q
gcc -shared -fPIC -o stubs/ptyline/ptyline.so stubs/ptyline/ptyline.c -ldl
export MONO_IOMAP=all
socat pty,raw,echo=0,link=/dev/ttyUSB90 pty,raw,echo=0,link=/tmp/fmudevice.tty &
pids=$!
trap 'kill $pids 2>/dev/null' EXIT
while [ ! -e /dev/ttyUSB90 ] || [ ! -e /tmp/fmudevice.tty ]; do sleep 0.1; done
mono stubs/FMUDevice/bin/Debug/net48/FMUDevice.exe --serial /tmp/fmudevice.tty &
pids="$pids $!"
run=(mono src/bin/Debug/net48/FMUTestUtility.exe)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
LD_PRELOAD="$PWD/stubs/ptyline/ptyline.so" "${run[@]}"
