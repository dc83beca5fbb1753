#!/usr/bin/env bash
# Start: builds the game, starts the server stand-in on 127.0.0.1 in the background, runs the Player
# (commands from standard input, one a line) and stops the server when the Player ends.
# Arguments go to the Player (e.g. --set pingtaicode=default:15:0, a setting of the installed package);
# GAME_SERVERS=n runs n game servers on TCP 9000 and the ports after it (2 by default).
set -euo pipefail
cd "$(dirname "$0")"
out="${PLAYER_BUILD:-/tmp/game-start-build}"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo "-clp:ErrorsOnly" --artifacts-path "$out/server" >&2
dotnet build stubs/Player/Player.csproj -v q -nologo "-clp:ErrorsOnly" --artifacts-path "$out/player" >&2
dotnet "$out/server/bin/GameServer/debug/GameServer.dll" --assets assets --servers "${GAME_SERVERS:-2}" </dev/null >"$out/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
# The server says when it listens; a taken port ends it, and the Player must not talk to whatever holds the port.
until grep -q "^GameServer: game on" "$out/server.log"; do
    if ! kill -0 $server 2>/dev/null; then
        echo "start: the server stand-in did not start; nothing runs:" >&2
        cat "$out/server.log" >&2
        exit 1
    fi
    sleep 0.2
done
echo "start: server stand-in pid $server (log $out/server.log)" >&2
dotnet "$out/player/bin/Player/debug/Player.dll" --root "$PWD" --work "${PLAYER_WORK:-$(mktemp -d)}" "$@"
