#!/bin/bash
# Builds the stand-ins into stubs/build/: the native libraries (lib/lib*.so, gcc), the stand-in
# programs (bin/: the browser, the ESP installer Setup.exe, mcs) and the stand-in download server
# (server/: the XMLs of stubs/server with the packages of stubs/packages zipped in).
# Only what is older than its sources is rebuilt, so a second run does nothing.
set -euo pipefail
cd "$(dirname "$0")"
B=build
mkdir -p "$B/lib" "$B/bin"
CFLAGS="-O2 -Wall -Wextra -fPIC -fvisibility=hidden"

# stale TARGET SOURCE...: true when TARGET is missing or older than one of the sources.
stale() {
    local target=$1
    shift
    [ -e "$target" ] || return 0
    for s in "$@"; do
        [ "$s" -nt "$target" ] && return 0
    done
    return 1
}

# lib NAME SOURCE...: the stand-in library build/lib/libNAME.so, with the shared world code.
lib() {
    local name=$1
    shift
    if stale "$B/lib/lib$name.so" "$@" world.c world.h; then
        gcc $CFLAGS -shared -o "$B/lib/lib$name.so" "$@" world.c -lpthread -ldl
    fi
}

lib cnwwapi cnwwapi.c
lib cnwhdl cnwhdl.c
lib kernel32 kernel32.c
lib wintrust wintrust.c

if stale "$B/bin/esetup-browser" browser.c world.c world.h; then
    gcc -O2 -Wall -Wextra -o "$B/bin/esetup-browser" browser.c world.c
fi
if stale "$B/bin/Setup.exe" installer/Setup.cs; then
    mcs -nologo -out:"$B/bin/Setup.exe" installer/Setup.cs
fi

# The server: rebuilt whole when anything it is made of changed.
if [ ! -e "$B/server/.built" ] || [ -n "$(find server packages mkzip.py "$B/bin/Setup.exe" -newer "$B/server/.built" -print -quit)" ]; then
    rm -rf "$B/server.tmp" "$B/stage"
    cp -r server "$B/server.tmp"
    PKG="$B/server.tmp/downloads.example/rmds/ij/ijs/app/pkg"
    mkdir -p "$PKG"
    for dir in packages/*/; do
        id=$(basename "$dir")
        cp -r "$dir" "$B/stage"
        # The ESP package carries the stand-in installer beside each Setup.msi.
        find "$B/stage" -name Setup.msi -execdir cp "$PWD/$B/bin/Setup.exe" . \;
        python3 mkzip.py "$B/stage" "$PKG/$id.zip"
        rm -rf "$B/stage"
        size=$(stat -c %s "$PKG/$id.zip")
        grep -rl "@SIZE:$id.zip@" "$B/server.tmp" | while read -r f; do sed -i "s/@SIZE:$id.zip@/$size/g" "$f"; done
    done
    touch "$B/server.tmp/.built"
    rm -rf "$B/server"
    mv "$B/server.tmp" "$B/server"
fi

# The device stand-ins share devices.c: the world's printers, adapters and access points.
lib cnwidsd cnwidsd.c devices.c devices.h
lib cnwiius cnwiius.c devices.c devices.h
lib cnmpu3 cnmpu3.c devices.c devices.h
lib cnwidss cnwidss.c devices.c devices.h
lib epcnwiimm epcnwiimm.c devices.c devices.h
lib cnwidif cnwidif.c devices.c devices.h
lib cnwidcs cnwidcs.c devices.c devices.h
