#!/bin/sh
# Remakes the start-up workspace of this folder with the interpreter itself (examples/Session):
# each *.apl file beside this script holds one function in ∇ form; they are fixed with ⎕FX and
# the workspace is saved as <the folder's workspace name>.ws64. Run from anywhere: sh make.sh
set -e
dir=$(cd "$(dirname "$0")" && pwd)
ws=$1; [ -n "$ws" ] || ws=APL64TalsaliaWsidInfo
{
  for f in "$dir"/*.apl; do
    sed -e '/^∇$/d' -e 's/^∇//' -e "s/'/''/g" -e "s/.*/'&'/" "$f" | tr '\n' ' ' | sed 's/^/⎕FX /'; echo
  done
  echo ")WSID $dir/$ws"; echo ")SAVE"
} | dotnet run --project "$dir/../../examples/Session" --artifacts-path "${ARTIFACTS:-/tmp/art-makews}"
