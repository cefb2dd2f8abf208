#!/usr/bin/env bash
# Builds ValtaVex and starts it under Mono at its login window (needs a DISPLAY; run
# tests/run.sh once first to install Debian's packages and start the services).
set -eu
cd "$(dirname "$0")"
dotnet build ValtaVex.csproj -nologo -v q
export MONO_IOMAP=all
exec mono bin/Debug/ValtaVex.exe
