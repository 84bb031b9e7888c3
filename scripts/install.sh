#!/usr/bin/env bash
# Installs what the machine lacks (Debian packages), restores the NuGet packages and builds.
set -euo pipefail
cd "$(dirname "$0")/.."
packages="mono-complete libmono-system-web-mvc3.0-cil libmono-system-web-razor2.0-cil libmono-system-web-webpages2.0-cil
  libmono-system-web-webpages-razor2.0-cil libmono-microsoft-web-infrastructure1.0-cil mono-fastcgi-server4 nginx-light sqlite3 curl"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
dotnet build ZENDELIA.slnx
