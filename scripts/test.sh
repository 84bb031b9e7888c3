#!/usr/bin/env bash
# Builds, starts the site on a fresh database (the old App_Data/zendelia.db is removed), runs all
# tests against it and stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ZENDELIA.slnx
scripts/stop.sh
rm -f 003_ZENDELIAWeb/src/App_Data/zendelia.db
trap scripts/stop.sh EXIT
scripts/start.sh
dotnet test tests/ZENDELIA.Tests/ZENDELIA.Tests.csproj --no-build
