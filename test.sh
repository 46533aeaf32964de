#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb, against the stand-in servers.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q stubs/YR_BC_Management/YR_BC_Management.csproj
dotnet build -nologo -v q tests/AutoUpdate.Tests.csproj
. ./services.sh
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
xvfb-run -a mono "$runner" tests/bin/Debug/net48/AutoUpdate.Tests.dll -parallel none -noshadow
