#!/usr/bin/env bash
# Builds and starts the program, under Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -f /usr/share/fonts/truetype/wqy/wqy-zenhei.ttc ]; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb libsqlite3-0 fonts-wqy-zenhei
fi
export FONTCONFIG_FILE="$PWD/src/fonts.conf"
dotnet build src/Garretor.Dispenser.UI.csproj -c Release
program=src/bin/Release/net48/Garretor.Dispenser.UI.exe
if [ -n "${DISPLAY:-}" ]; then
    exec mono "$program"
fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$program"
