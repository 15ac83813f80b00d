#!/bin/bash
# Builds the stand-ins and the solution, then runs the tests under Mono
# (MONO_IOMAP=all resolves the code's backslash paths; xvfb gives Windows Forms a display).
set -euo pipefail
cd "$(dirname "$0")"
if [ -x stubs/build.sh ]; then stubs/build.sh; fi
export MONO_IOMAP=all
# The wrappers' dllmap lines name the stand-in libraries, which Mono finds here.
export LD_LIBRARY_PATH="$PWD/stubs/build/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
dotnet build ESetup.slnx
# The test projects run one after another: the stand-ins' registry and the user's settings are
# shared by every process of the machine.
xvfb-run -a dotnet test ESetup.slnx --no-build -m:1 "$@"
