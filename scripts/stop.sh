#!/usr/bin/env bash
# Stops what scripts/start.sh started.
. "$(dirname "$0")/common.sh"
stop_all
