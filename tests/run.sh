#!/usr/bin/env bash
# Builds JalneVo with its tests and runs them under Mono on a virtual display, with a fresh
# settings folder so that no real player.cfg is touched.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/JalneVo.Tests/JalneVo.Tests.csproj -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export XDG_CONFIG_HOME="$(mktemp -d)"
xvfb-run -a -s "-screen 0 1024x768x24" \
    mono "$runner" tests/JalneVo.Tests/bin/Release/net48/JalneVo.Tests.dll -noshadow -parallel none "$@"
