#!/usr/bin/env bash
# Start: builds the game, starts the server stand-in on 127.0.0.1 in the background, runs the Player
# (commands from standard input, one a line) and stops the server when the Player ends.
set -euo pipefail
cd "$(dirname "$0")"
out="${PLAYER_BUILD:-/tmp/game-start-build}"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo "-clp:ErrorsOnly" --artifacts-path "$out/server" >&2
dotnet build stubs/Player/Player.csproj -v q -nologo "-clp:ErrorsOnly" --artifacts-path "$out/player" >&2
dotnet "$out/server/bin/GameServer/debug/GameServer.dll" --assets assets </dev/null >"$out/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
echo "start: server stand-in pid $server (log $out/server.log)" >&2
sleep 1
dotnet "$out/player/bin/Player/debug/Player.dll" --root "$PWD" --work "${PLAYER_WORK:-$(mktemp -d)}"
