#!/usr/bin/env bash
# Starts the data agent stand-in (stubs/DataAgent) with its example seed, then the console; the stand-in
# stops when the console exits. Build first with the README's command. Uses xvfb-run when there is no display.
set -eu
cd "$(dirname "$0")/.."
conf=DorvoRix/bin/Debug/conf/dataagent.properties
mono stubs/DataAgent/bin/Debug/net48/DataAgent.exe "${1:-stubs/DataAgent/seed.xml}" "$conf" &
agent=$!
trap 'kill $agent' EXIT
port=$(sed -n 's/^port=//p' "$conf")
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
if [ -n "${DISPLAY:-}" ]; then run=""; else run="xvfb-run -a"; fi
MONO_IOMAP=all $run mono DorvoRix/bin/Debug/net48/DorvoRix.exe
