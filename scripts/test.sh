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
    dotnet test "$ROOT/tests/LanroMex.Tests.csproj" -nologo "$@"
