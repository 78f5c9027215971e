#!/bin/sh
# Builds every part and runs the tests under Mono (Windows Forms under Xvfb).
set -e
cd "$(dirname "$0")"
dotnet build PELRITRO.sln -nologo -v q
export MONO_IOMAP=all
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/Tests.dll "$@"
