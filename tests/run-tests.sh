#!/usr/bin/env bash
# Builds the program, its tests, the board's stand-in and the DTR/RTS shim, then runs the tests
# with the shim loaded (the tests open the stand-in's pseudo-terminal). Run it under Xvfb:
#   xvfb-run -a bash tests/run-tests.sh
set -eo pipefail
cd "$(dirname "$0")/.."

dotnet build tests/Evaluation_Tool.Tests.csproj -nologo -v q
dotnet build stubs/evb-board/evb-board.csproj -c Release -nologo -v q
mkdir -p stubs/evb-board/bin
gcc -shared -fPIC -O2 -Wall -o stubs/evb-board/bin/modemlines.so stubs/evb-board/modemlines.c -ldl

# The runner sits beside the tests, so the program's Application.StartupPath (where it writes
# its Support folder) is the tests' output folder.
out=tests/bin/Debug/net48
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.* "$out/"
export MONO_IOMAP=all
# timeout runs the tests in a process group of its own, whose id is its pid: what a crashed test
# left running there (a board's stand-in) is stopped with the run, by that id.
LD_PRELOAD="$PWD/stubs/evb-board/bin/modemlines.so" timeout 1800 \
    mono "$out/xunit.console.exe" "$out/Evaluation_Tool.Tests.dll" -noshadow "$@" &
pid=$!
trap 'kill -TERM -- "-$pid" 2>/dev/null || true' EXIT
trap 'exit 130' INT; trap 'exit 143' TERM
wait "$pid"
