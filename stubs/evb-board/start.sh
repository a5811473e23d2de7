#!/usr/bin/env bash
# Start script of the stand-in for the evaluation board, written from the program's callers.
#
# usage: stubs/evb-board/start.sh PRODUCT [EVBREF] [UID]
#
# Builds the stand-in (dotnet build -c Release) and the DTR/RTS shim (bin/modemlines.so) when
# they are missing or older than their sources, then runs
#   socat pty,raw,echo=0,link=/dev/ttyACM0,mode=666 EXEC:"mono evb-board.exe ..."
# so that the program's end is a pseudo-terminal linked as /dev/ttyACM0 and the stand-in sits on
# socat's other end (stdin/stdout). It links /dev/serial/by-id/usb-Arduino_LLC_Arduino_M0_<letters
# and digits of the UID>-if00 to ../../ttyACM0, prints "ready" once the port and the stand-in are
# up, and stays in the foreground until SIGTERM/SIGINT, when it stops socat and the stand-in and
# removes the links.
#
# The program's start command needs the shim so that Open succeeds on a pty:
#   LD_PRELOAD=<repo>/stubs/evb-board/bin/modemlines.so

set -euo pipefail

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"

if [ $# -lt 1 ] || [ $# -gt 3 ]; then
    echo "usage: $0 PRODUCT [EVBREF] [UID]" >&2
    exit 2
fi
product="$1"
evbref="${2:-30}"
board_uid="${3:-}"

port=/dev/ttyACM0
exe="$here/bin/Release/net48/evb-board.exe"
shim="$here/bin/modemlines.so"

# Build the stand-in when missing or older than any of its sources (its own and the catalogue).
if [ ! -f "$exe" ] || [ -n "$(find "$here"/*.cs "$here"/evb-board.csproj "$here"/../../src/Sources_Files/Products_List.cs \
    "$here"/../../src/Sources_Files/Class/*.cs -newer "$exe" -print -quit)" ]; then
    (cd "$here" && dotnet build -c Release -nologo -v q >&2)
fi
if [ ! -f "$shim" ] || [ "$here/modemlines.c" -nt "$shim" ]; then
    mkdir -p "$here/bin"
    gcc -shared -fPIC -O2 -Wall -o "$shim" "$here/modemlines.c" -ldl
fi

# A live link (to another stand-in's pty) is left alone; a dangling one is stale.
if [ -e "$port" ]; then
    echo "start.sh: $port is in use by another stand-in" >&2
    exit 1
fi
rm -f "$port"

state_dir="$(mktemp -d /tmp/evb-board.XXXXXX)"
ready_file="$state_dir/ready"
byid_link=""
socat_pid=""
board_pid=""

cleanup()
{
    trap - EXIT INT TERM
    if [ -n "$byid_link" ]; then
        rm -f "$byid_link"
        rmdir /dev/serial/by-id /dev/serial 2>/dev/null || true
    fi
    if [ -n "$socat_pid" ]; then
        kill "$socat_pid" 2>/dev/null || true
        wait "$socat_pid" 2>/dev/null || true
    fi
    if [ -n "$board_pid" ]; then
        kill "$board_pid" 2>/dev/null || true
    fi
    # socat removes the port link as it ends; a link left dangling is removed here.
    if [ -L "$port" ] && [ ! -e "$port" ]; then
        rm -f "$port"
    fi
    rm -rf "$state_dir"
}
trap cleanup EXIT
trap 'exit 143' TERM
trap 'exit 130' INT

socat pty,raw,echo=0,link="$port",mode=666 \
    EXEC:"mono $exe --ready-file $ready_file $product $evbref${board_uid:+ $board_uid}" &
socat_pid=$!

# The stand-in writes its ready file (pid= last) once it listens.
until [ -e "$port" ] && grep -q '^pid=' "$ready_file" 2>/dev/null; do
    if ! kill -0 "$socat_pid" 2>/dev/null; then
        echo "start.sh: the stand-in did not start" >&2
        exit 1
    fi
    sleep 0.1
done
board_pid="$(sed -n 's/^pid=//p' "$ready_file")"
serial="$(sed -n 's/^uid=//p' "$ready_file" | tr -cd 'A-Za-z0-9')"
mkdir -p /dev/serial/by-id
byid_link="/dev/serial/by-id/usb-Arduino_LLC_Arduino_M0_${serial}-if00"
ln -sfn ../../ttyACM0 "$byid_link"
echo "ready"

wait "$socat_pid"
