#!/usr/bin/env bash
# Starts the MSI downloader BravaRix.exe on this machine with the stand-ins it needs: builds the
# solution when the program is not built yet, starts the kits server stand-in on the sample kits
# folder (stubs/kits) with the standalone installer stand-in to serve, runs the program under Xvfb
# against it, then stops the server and shows what the launched product received.
#   stubs/run-downloader.sh [BravaRix options]   (default: /PRODUCTID:SAMPLEAPP /STANDALONEINSTALLER:True)
# /HOST, /PORT and /APPPATH are added. Installs go to a fresh folder (registry and program files)
# unless MONO_REGISTRY_PATH and ProgramFiles are set; PORT sets the server's port (8080). Without
# /STANDALONEINSTALLER the program installs through the installer service stand-in on
# localhost:8086, which it deploys from its kit; the script stops that service at the end.
set -euo pipefail
cd "$(dirname "$0")/.."
BIN=bin/Debug/net48
BRAVARIX=src/Ixriren/MsiDownloader/$BIN/BravaRix.exe
[ -f "$BRAVARIX" ] && [ -f stubs/KitsServer/$BIN/KitsServer.exe ] && [ -f stubs/MsiInstaller/$BIN/IxrirenMsiInstaller.exe ] \
    || dotnet build Ixriren.slnx
PORT=${PORT:-8080}
STATE=$(mktemp -d)
export MONO_REGISTRY_PATH=${MONO_REGISTRY_PATH:-$STATE/registry} ProgramFiles=${ProgramFiles:-$STATE/programs}
[ $# -gt 0 ] || set -- /PRODUCTID:SAMPLEAPP /STANDALONEINSTALLER:True

mono stubs/KitsServer/$BIN/KitsServer.exe /FOLDER:stubs/kits /HOST:127.0.0.1 /PORT:$PORT /APPPATH:kits \
    /INSTALLER:stubs/MsiInstaller/$BIN/IxrirenMsiInstaller.exe /BRAVARIX:$BRAVARIX > "$STATE/kits-server.log" 2>&1 &
SERVER=$!
SERVICE_PID=$ProgramFiles/Ixriren/IxrirenMsiInstallerService/IxrirenMsiInstallerService.pid
stop_service() {   # as a service stop does: SIGTERM (the service sends Shutdown), then kill
    [ -f "$SERVICE_PID" ] || return 0
    local pid; pid=$(cat "$SERVICE_PID"); rm -f "$SERVICE_PID"
    kill -TERM "$pid" 2>/dev/null || return 0
    for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    kill -KILL "$pid" 2>/dev/null || true
    echo "Installer service (pid $pid) stopped"
}
trap 'kill $SERVER 2>/dev/null || true; stop_service' EXIT
(exec 3<>/dev/tcp/127.0.0.1/8086) 2>/dev/null && echo "warning: port 8086 is in use; the program installs through what listens there" >&2
for _ in $(seq 100); do grep -q "Listening on" "$STATE/kits-server.log" && break; sleep 0.2; done

set +e
timeout 300 xvfb-run -a -s "-screen 0 1024x768x24 -noreset" mono "$BRAVARIX" "$@" /HOST:127.0.0.1 /PORT:$PORT /APPPATH:kits
CODE=$?
set -e
echo "BravaRix exit code: $CODE; kits server requests:"
grep -- "->" "$STATE/kits-server.log" || true
sleep 2
for record in $(find "$ProgramFiles" -name "*.args" 2>/dev/null); do echo "$record:"; cat "$record"; done
exit $CODE
