#!/usr/bin/env bash
# Starts the site (start.sh) on 127.0.0.1:$PORT, runs the tests against it, then stops it.
set -euo pipefail
cd "$(dirname "$0")"
export PORT=${PORT:-8089} FCGI_PORT=${FCGI_PORT:-9009}
mkdir -p run
./start.sh > run/site.log 2>&1 &
trap 'kill $(cat run/nginx.pid 2>/dev/null) 2>/dev/null; wait' EXIT
for i in $(seq 120); do
  curl -sf -o /dev/null "http://127.0.0.1:$PORT/StockView.aspx" && break
  sleep 1
done
STOCKVIEW_URL="http://127.0.0.1:$PORT/" dotnet test tests/StockView.Tests -nologo
