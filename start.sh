#!/usr/bin/env bash
# Builds AutoUpdate and starts it in the install folder under Mono (with Xvfb when there is no display),
# with the stand-in servers running until it ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q stubs/YR_BC_Management/YR_BC_Management.csproj
dotnet build -nologo -v q AutoUpdate.csproj
. ./services.sh
exe=$PWD/bin/Debug/net48/AutoUpdate.exe
cd "$INSTALL"
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
