#!/bin/sh
# Remakes the component CpcWsidInfo with the interpreter's own ⎕CPC (run through examples/Session):
# the function in WsidAndOtherInfo.apl is fixed with ⎕FX, the workspace is saved here as
# APL64CpcWsidInfo.ws64, ⎕CPC makes the package from it in a scratch folder, and the component
# assembly APL64CpcWsidInfo.dll (namespace APL64CpcWsidInfo, class CpcWsidInfo) is taken from the
# package's lib folder into this folder. Run from anywhere: sh make.sh
set -e
dir=$(cd "$(dirname "$0")" && pwd)
out=$(mktemp -d)
{
  sed -e '/^∇$/d' -e 's/^∇//' -e "s/'/''/g" -e "s/.*/'&'/" "$dir/WsidAndOtherInfo.apl" | tr '\n' ' ' | sed 's/^/⎕FX /'; echo
  echo ")WSID $dir/APL64CpcWsidInfo"; echo ")SAVE"
  echo "'New' ⎕CPC ''"
  echo "'PropValue' ⎕CPC 'TGTFOLDER' '$out'"
  echo "'PropValue' ⎕CPC 'COMPCLASSNAME' 'CpcWsidInfo'"
  echo "'PropValue' ⎕CPC 'CONAME' 'BrideTo'"
  echo "'Create' ⎕CPC ''"
} | dotnet run --project "$dir/../../examples/Session" --artifacts-path "${ARTIFACTS:-/tmp/art-makews}"
unzip -o -j "$out/BrideTo.APL64CpcWsidInfo.1.0.0.nupkg" lib/net10.0/APL64CpcWsidInfo.dll -d "$dir"
rm -rf "$out"
