#!/usr/bin/env bash
# Stand-ins for the hosts these machines lack, from Debian's packages: a display (Xvfb,
# 1600x900x24), a window manager (openbox, which SDL needs to go full screen) and a sound
# device (PulseAudio's null sink). Starts whichever is not running, runs the given command
# under them, and ends only the processes it started, by their ids.
set -u
started=() pulse=
cleanup() {
  [ -n "$pulse" ] && pulseaudio --kill
  for pid in "${started[@]}"; do kill "$pid" 2>/dev/null; done
  wait
}
trap cleanup EXIT

if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:99
  if [ ! -e /tmp/.X11-unix/X99 ]; then
    Xvfb :99 -screen 0 1600x900x24 -nolisten tcp >/dev/null 2>&1 & started+=($!)
    for _ in $(seq 50); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.1; done
  fi
fi
if ! pgrep -x openbox >/dev/null && command -v openbox >/dev/null; then
  openbox >/dev/null 2>&1 & started+=($!)
fi
if ! pulseaudio --check 2>/dev/null; then
  pulseaudio -D --exit-idle-time=-1 2>/dev/null && pulse=1
fi
"$@"
