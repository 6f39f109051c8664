#!/usr/bin/env bash
# Builds, starts the replacement back end (stubs/Server) on a free local port, points the app's
# settings at it and starts the device (stubs/Device) with the app; the server ends with the device.
# Usage: ./run.sh [DEVICE_DATA_DIR]   (commands on stdin, the screen on stdout, the server's log on stderr)
set -euo pipefail
cd "$(dirname "$0")"
dotnet build melnetra.slnx -nologo -v q >&2
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
mkfifo "$work/in"
mono stubs/Server/bin/Debug/net48/Server.exe 0 < "$work/in" > "$work/log" &
exec 3> "$work/in"   # the server ends when this closes, with the script
until [ -s "$work/log" ]; do sleep 0.1; done
base=$(head -n 1 "$work/log")
tail -n +2 -f "$work/log" >&2 &
export MELNETRA_API_URL="${base}App/api/"
export MELNETRA_LANGUAGE_URL="${base}SqlService/ServiceLanguage.asmx"
mono stubs/Device/bin/Debug/net48/Device.exe melnetra.xamarin.Droid/bin/Debug/net48/melnetra.xamarin.Droid.dll "${1:-$HOME/.melnetra-device}"
kill %2 2>/dev/null || true
