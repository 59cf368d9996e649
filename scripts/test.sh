#!/usr/bin/env bash
# Builds, starts the program on a fresh database, runs the tests over HTTP, and stops what it started.
. "$(dirname "$0")/common.sh"
install_missing
build
trap stop_all EXIT
start_database
start_site
LANROMEX_URL="http://127.0.0.1:$WEBPORT" \
LANROMEX_DB="Host=127.0.0.1;Port=$PGPORT;Database=lanromex;Username=postgres" \
LANROMEX_MAIL="$RUN/mail" \
    dotnet test "$ROOT/tests/LanroMex.Tests.csproj" -nologo "$@" | tee "$RUN/test.log"
# The counts on a line of their own, as CI reads them.
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\2 passed, \1 failed, \3 skipped/p' "$RUN/test.log"
