#!/bin/sh
# Starts or stops the printer stand-in: Debian's snmpd with stubs/printer/snmpd.conf on udp 127.0.0.2:161.
# Usage: stubs/printer.sh start|stop
dir=$(cd "$(dirname "$0")" && pwd)
pidfile=/tmp/jalrovik-printer-snmpd.pid
case "$1" in
  start)
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null
    MIBS= snmpd -C -c "$dir/printer/snmpd.conf" -I -ifTable,-ifXTable,-interfaces -p "$pidfile" -Lf /tmp/jalrovik-printer-snmpd.log
    for i in 1 2 3 4 5 6 7 8 9 10; do
      snmpget -v2c -c public -t 1 -r 0 127.0.0.2 1.3.6.1.2.1.1.1.0 >/dev/null 2>&1 && exit 0
      sleep 1
    done
    echo "printer stand-in did not start" >&2; exit 1 ;;
  stop)
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" && rm -f "$pidfile" ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
