#!/usr/bin/env bash
# Builds and starts the program on a fresh database; scripts/stop.sh stops it.
. "$(dirname "$0")/common.sh"
install_missing
build
start_database
start_site
echo "LanroMex is running at http://127.0.0.1:$WEBPORT/ (mail stand-in writes to $RUN/mail)"
