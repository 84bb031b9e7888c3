#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:8080: creates the SQLite database from the schema when it is
# absent, then starts the SMTP sink (mail in run/mail.log), fastcgi-mono-server4 and nginx.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
web=$root/003_ZENDELIAWeb/src
run=$root/run
mkdir -p "$run/tmp" "$web/App_Data"
[ -f "$web/App_Data/zendelia.db" ] || sqlite3 "$web/App_Data/zendelia.db" < 002_zendeliaData/schema.sql

nohup python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:2525 >> "$run/mail.log" 2>&1 &
echo $! > "$run/smtpd.pid"
nohup fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
sed -e "s|@RUN@|$run|g" -e "s|@WEB@|$web|g" scripts/nginx.conf > "$run/nginx.conf"
nginx -c "$run/nginx.conf"

for i in $(seq 1 180); do
    if [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/)" = 200 ]; then
        echo "ZENDELIA is running at http://127.0.0.1:8080/"
        exit 0
    fi
    sleep 1
done
echo "the site did not answer; see run/fastcgi.log" >&2
exit 1
