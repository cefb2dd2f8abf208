#!/usr/bin/env bash
# Builds ValtaVex and starts it under Mono at its login window (needs a DISPLAY; run
# tests/run.sh once first to install Debian's packages and start the services). The shell
# stand-ins of stubs/shell come first on PATH. The Access apps' files are looked for in the
# current folder (see README.md).
set -eu
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/ValtaVex.csproj" -nologo -v q
export MONO_IOMAP=all PATH="$root/stubs/shell:$PATH"
exec mono "$root/bin/Debug/ValtaVex.exe"
