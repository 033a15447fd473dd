#!/usr/bin/env bash
# Starts the game server stand-in on 127.0.0.1:8642 and the game; commands are read from standard input.
# ./start.sh newplayer: the server answers as for a new player (the tutorial), whose prefs start empty.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build host/Host.csproj -v q -nologo >/dev/null
data="stubs/GameServer/data"
if [ "${1:-}" = "newplayer" ]; then
	data="stubs/GameServer/data-newplayer $data"
	rm -f "${TMPDIR:-/tmp}/unity-standin/persistent/prefs.json"
fi
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 8642 $data >"${TMPDIR:-/tmp}/gameserver.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet host/bin/Debug/net10.0/Host.dll
