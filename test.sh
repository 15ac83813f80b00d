#!/bin/bash
# Builds the stand-ins and the solution, then runs the tests under Mono
# (MONO_IOMAP=all resolves the code's backslash paths; xvfb gives Windows Forms a display).
set -euo pipefail
cd "$(dirname "$0")"
if [ -x stubs/build.sh ]; then stubs/build.sh; fi
export MONO_IOMAP=all
xvfb-run -a dotnet test ESetup.slnx "$@"
