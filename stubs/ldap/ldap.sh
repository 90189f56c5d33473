#!/bin/bash
# Stand-in for the LDAP sign-in service: starts/stops Debian's slapd with slapd.conf and admin.ldif,
# as the current user, data under /tmp/jalrovik-ldap, listening on ldap://127.0.0.1:3389/ only.
# Usage: bash stubs/ldap/ldap.sh start|stop
HERE="$(cd "$(dirname "$0")" && pwd)"
RUN=/tmp/jalrovik-ldap
stop() {
  if [ -s "$RUN/slapd.pid" ]; then
    pid=$(cat "$RUN/slapd.pid"); kill "$pid" 2>/dev/null
    for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    rm -f "$RUN/slapd.pid"
  fi
}
case "$1" in
  start)
    stop
    rm -rf "$RUN" && mkdir -p "$RUN/data"
    /usr/sbin/slapadd -f "$HERE/slapd.conf" -l "$HERE/admin.ldif" -q || exit 1
    /usr/sbin/slapd -f "$HERE/slapd.conf" -h "ldap://127.0.0.1:3389/" || exit 1
    for i in $(seq 50); do [ -s "$RUN/slapd.pid" ] && exit 0; sleep 0.1; done
    echo "slapd did not start" >&2; exit 1 ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
