#!/usr/bin/env bash
# Starts the stand-in game server and the player together; type the player's commands (see README).
# The server's accounts are kept in play-data/accounts.json and the player's prefs in play-data/playerprefs.txt.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo >/dev/null
mkdir -p play-data
export GAMESERVER_PORT="${GAMESERVER_PORT:-1919}" GAMESERVER_HTTP_PORT="${GAMESERVER_HTTP_PORT:-8080}"
export GAMESERVER_DATA="${GAMESERVER_DATA:-play-data/accounts.json}"
export PLAYERPREFS_FILE="${PLAYERPREFS_FILE:-play-data/playerprefs.txt}"
export WWW_URL_MAP="http://203.0.113.10:8080=http://127.0.0.1:$GAMESERVER_HTTP_PORT"
if [ "${NO_SERVER:-}" != 1 ]; then
    # Operator commands reach the server through this FIFO (fd 3 keeps it open, so it never sees its end).
    rm -f play-data/server.in && mkfifo play-data/server.in && exec 3<>play-data/server.in
    dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll < play-data/server.in > play-data/server.log 2>&1 &
    server=$!
    trap 'kill $server 2>/dev/null' EXIT
    until grep -q listening play-data/server.log 2>/dev/null; do sleep 0.2; done
fi
dotnet player/bin/Debug/net10.0/player.dll 2>>play-data/player.log
