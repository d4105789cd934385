#!/usr/bin/env bash
# Starts Valdatia on 127.0.0.1:$PORT (default 8080): nginx in front of fastcgi-mono-server4.
# Pids and logs go to $RUN_DIR (default /tmp/valdatia-$PORT); stop with: kill $(cat $RUN_DIR/*.pid)
set -e
cd "$(dirname "$0")"
port=${PORT:-8080}
run=${RUN_DIR:-/tmp/valdatia-$port}
mkdir -p "$run"
[ -f src/App_Data/db_draronix.sqlite ] || sqlite3 src/App_Data/db_draronix.sqlite < src/App_Data/db_draronix.sql
sed -e "s|@PORT@|$port|; s|@FCGI@|$((port + 1))|; s|@ROOT@|$PWD/src|; s|@RUN@|$run|" host/nginx.conf > "$run/nginx.conf"
MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$((port + 1)) > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run" -c "$run/nginx.conf"
echo "Valdatia: http://127.0.0.1:$port/"
