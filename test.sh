#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, and runs every test under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -f /usr/share/fonts/truetype/wqy/wqy-zenhei.ttc ]; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb libsqlite3-0 fonts-wqy-zenhei
fi
export FONTCONFIG_FILE="$PWD/src/fonts.conf"
dotnet build tests/Garretor.Dispenser.Tests.csproj -c Release
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Release/net48/Garretor.Dispenser.Tests.dll -noshadow -parallel none "$@"
