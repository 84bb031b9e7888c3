#!/usr/bin/env bash
# Stops what scripts/start.sh started.
cd "$(dirname "$0")/.."
[ -f run/nginx.pid ] && nginx -c "$PWD/run/nginx.conf" -s stop
for p in fastcgi smtpd; do
    if [ -f run/$p.pid ]; then
        pid=$(cat run/$p.pid)
        kill "$pid" 2>/dev/null
        # wait until it has gone (and freed its port), at most 10 s
        for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
    fi
    rm -f run/$p.pid
done
exit 0
