#!/usr/bin/env bash
# Starts Mi Biblia on the Android host stand-in, with the readings service stand-in beside it on
# 127.0.0.1. Commands come one a line on standard input (see README). The phone's app data (the
# databases) live in .telefono/.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p .telefono
for proyecto in src/MiBiblia/App/Droid/MiBiblia.App.Droid.csproj stubs/Lecturas/Lecturas.csproj; do
    dotnet build -nologo -v q "$proyecto" > .telefono/build.log 2>&1 || { cat .telefono/build.log >&2; exit 1; }
done
puerto="${MIBIBLIA_PUERTO:-5080}"
dotnet stubs/Lecturas/bin/Debug/net10.0/Lecturas.dll "$puerto" > .telefono/lecturas.log 2>&1 &
servicio=$!
trap 'kill $servicio 2>/dev/null' EXIT
for _ in $(seq 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$puerto") 2>/dev/null && break
    sleep 0.1
done
HOME="$PWD/.telefono" MIBIBLIA_LECTURAS_URL="http://127.0.0.1:$puerto/webservice/" \
    dotnet src/MiBiblia/App/Droid/bin/Debug/net10.0/MiBiblia.App.Droid.dll
