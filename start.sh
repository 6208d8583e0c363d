#!/usr/bin/env bash
# Builds ShellNew and starts it under Mono with the stand-ins for shell32.dll and user32.dll. The
# first start copies the sample registry from stubs/registry to MONO_REGISTRY_PATH, so Apply
# changes that copy and not the tracked files.
set -e
cd "$(dirname "$0")"
make -s -C stubs
dotnet build -nologo -v q src/ShellNew.csproj
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$HOME/.local/share/ShellNew/registry}"
if [ ! -d "$MONO_REGISTRY_PATH/ClassesRoot" ]; then
  mkdir -p "$MONO_REGISTRY_PATH"
  cp -r stubs/registry/ClassesRoot "$MONO_REGISTRY_PATH/"
fi
export LD_LIBRARY_PATH="$PWD/stubs/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
exec mono src/bin/Debug/net48/ShellNew.exe
