#!/bin/bash
# Stand-in for the Windows file server the Counter Monitor sends its counter files to: a folder (the server's root,
# $JALROVIK_SHARE_ROOT, default /tmp/jalrovik-share) with one share folder, "counters", and an accounts file with one
# account, user "scanuser", password "scan-secret". stubs/share/mpr.c (mpr.dll's stand-in) connects to it.
# Usage: bash stubs/share/share.sh start|stop
ROOT="${JALROVIK_SHARE_ROOT:-/tmp/jalrovik-share}"
case "$1" in
  start)
    rm -rf "$ROOT" && mkdir -p "$ROOT/counters" || exit 1
    echo "scanuser:scan-secret" > "$ROOT/accounts" ;;
  stop) rm -rf "$ROOT" ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
