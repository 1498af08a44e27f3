#!/bin/sh
# Stand-in for the Bluetooth stack's tray process (the stack is a host, not rebuilt): a process
# named BtTray, which tells PhoneTest that the stack runs. Mono names a process after its
# executable, so a copy of sleep is started under that name. usage: bttray.sh [folder]
dir=${1:-/tmp/bttray}
mkdir -p "$dir"
cp "$(command -v sleep)" "$dir/BtTray"
exec "$dir/BtTray" infinity
