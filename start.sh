#!/usr/bin/env bash
# Starts the back end on this machine: Xvfb :99 when DISPLAY is unset (MyPrimeFactors's MessageBox needs a
# display), fastcgi-mono-server4 with the web services, nginx on 127.0.0.1:80 in front of it,
# the ProcessMonitor stand-in (stubs/ProcessMonitor) for MonitorRequest and SoapFileShare's remoting host on port 8086.
# Runs until it is stopped (Ctrl-C or a signal), then stops what it started, by pid.
set -u
root=$(cd "$(dirname "$0")" && pwd)
run=$(mktemp -d)
pids=()

stop() {
	kill "${pids[@]}" 2>/dev/null
	wait
	rm -rf "$run"
	exit 0
}
trap stop INT TERM

if [ -z "${DISPLAY:-}" ]; then
	Xvfb :99 -screen 0 1024x768x24 -nolisten tcp &
	pids+=($!)
	export DISPLAY=:99
fi

fastcgi-mono-server4 /applications=/Ixronor:$root/Ixronor/src,/MyPrimeFactors:$root/MyPrimeFactors/src,/SoapTrace:$root/SoapTrace/src,/WebFileShare:$root/WebFileShare/src /socket=tcp:127.0.0.1:9000 &
pids+=($!)
mono "$root/stubs/ProcessMonitor/bin/ProcessMonitor.exe" &
pids+=($!)
mono "$root/SoapFileShare/host/bin/SoapFileShareHost.exe" &
pids+=($!)
nginx -p "$run" -c "$root/nginx.conf" &
pids+=($!)

wait
