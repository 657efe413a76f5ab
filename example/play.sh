#!/usr/bin/env bash
# The host's part: starts the game's server stand-in, then the example reading the player's commands
# from standard input (GAME_SERVER points it at the server); the server stops when this ends.
set -eu
cd "$(dirname "$0")/.."
PORT=5055
dotnet build example/Example.csproj -nologo -v q >/dev/null
setsid dotnet run --project stubs/server -- $PORT >/dev/null 2>&1 &
SERVER=$!
trap 'kill -- -$SERVER 2>/dev/null || true' EXIT
for i in $(seq 1 120); do
  (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break
  kill -0 $SERVER 2>/dev/null || { echo "the server stand-in did not start" >&2; exit 1; }
  sleep 0.5
done
GAME_SERVER=http://127.0.0.1:$PORT dotnet run --no-build --project example/Example.csproj
