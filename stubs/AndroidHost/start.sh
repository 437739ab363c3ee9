#!/usr/bin/env bash
# Stand-in for switching on the device and opening the app (no device here): builds the backend
# stand-in and the host, starts the backend on 127.0.0.1 (port API_PORT, default 5080) in the
# background, waits until it answers, runs the host against it (API_BASE_URL) reading commands from
# standard input, and stops the backend when the host ends.
set -euo pipefail
cd "$(dirname "$0")/../.."
port="${API_PORT:-5080}"
log="$(mktemp)"
for project in stubs/CyretixApi/CyretixApi.csproj stubs/AndroidHost/AndroidHost.csproj; do
    dotnet build "$project" -nologo -v q >"$log" 2>&1 || { cat "$log" >&2; exit 1; }
done
dotnet stubs/CyretixApi/bin/Debug/net10.0/CyretixApi.dll --urls "http://127.0.0.1:$port" >"$log" 2>&1 &
api=$!
trap 'kill $api 2>/dev/null; wait $api 2>/dev/null; rm -f "$log"' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do
    kill -0 $api 2>/dev/null || { cat "$log" >&2; exit 1; }
    sleep 0.2
done
API_BASE_URL="http://127.0.0.1:$port" dotnet stubs/AndroidHost/bin/Debug/net10.0/AndroidHost.dll
