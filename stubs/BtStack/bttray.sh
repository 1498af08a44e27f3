#!/bin/sh
# Stand-in for the Bluetooth stack's tray process (the stack is a host, not rebuilt): a process
# named BtTray, which tells PhoneTest that the stack runs. Mono names a process after its
# executable, so a copy of sleep runs under that name, in the background; its id is printed.
# usage: bttray.sh [folder]
dir=${1:-/tmp/bttray}
mkdir -p "$dir"
cp "$(command -v sleep)" "$dir/BtTray"
# A subshell waits for it, so that a killed BtTray is reaped and no longer listed as a process.
(PATH="$dir:$PATH" BtTray infinity >/dev/null 2>&1 & echo $!; exec >/dev/null; wait) &
