#!/usr/bin/env bash
# Builds ValtaVex and runs its tests under Mono and Xvfb. Run as root: it installs the Debian
# packages that are missing and starts what the tests need: Xvfb when no DISPLAY is set, and
# MariaDB with the user that the CsDb settings name (valtavex), which stands in for the maker's
# database servers.
set -eu
cd "$(dirname "$0")/.."

packages="mariadb-server mono-devel libmono-sqlite4.0-cil libmono-system-windows-forms4.0-cil sqlite3 xvfb xauth fonts-nanum"
missing=""
for p in $packages; do
    dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends $missing >/dev/null
fi

if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:97
    pgrep -f "Xvfb $DISPLAY" >/dev/null || { Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
fi

if ! mysqladmin ping --silent 2>/dev/null; then
    service mariadb start >/dev/null
fi
mysql -uroot <<'SQL'
CREATE USER IF NOT EXISTS 'valtavex'@'localhost' IDENTIFIED BY 'valtavex';
GRANT ALL ON *.* TO 'valtavex'@'localhost';
SQL

export MONO_IOMAP=all PATH="$PWD/stubs/shell:$PATH"
dotnet build tests/ValtaVex.Tests.csproj -nologo -v q
nuget_root=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
mono "$nuget_root/xunit.runner.console/2.9.3/tools/net481/xunit.console.exe" tests/bin/Debug/ValtaVex.Tests.dll "$@"
