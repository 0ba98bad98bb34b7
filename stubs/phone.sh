#!/usr/bin/env bash
# Starts the server stand-in (stubs/server on 127.0.0.1) and the stand-in phone running TalleRex, pointed at it
# by TALLEREX_APP_DATA; taps come from standard input ("tap N", "quit"). The server stops when the phone ends.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=$(python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
python3 -m http.server "$port" --bind 127.0.0.1 --directory "$here/server" >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for _ in $(seq 50); do
    (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.1
done
build=$(dotnet build "$here/Phone/Phone.csproj" -nologo -clp:ErrorsOnly 2>&1) || { echo "$build" >&2; exit 1; }
TALLEREX_APP_DATA="http://127.0.0.1:$port/app_data/" dotnet run --no-build --project "$here/Phone/Phone.csproj"
