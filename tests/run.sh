#!/usr/bin/env bash
# Runs the built program as a user would, with the stand-ins for cmd and DISM in stubs/ first on PATH.
cd "$(dirname "$0")/.." || exit 1
dotnet build src -nologo -v q || exit 1
export PATH=$PWD/stubs:$PATH DISM_PACKAGES=$(mktemp)
trap 'rm -f "$DISM_PACKAGES"' EXIT
passed=0 failed=0
check() # NAME: counts whether the command just before succeeded
{
    if [ $? = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $1"; fi
}
run()
{
    out=$(dotnet src/bin/Debug/net10.0/Program.dll "$@"); code=$?
}

track=Microsoft-Windows-DiagTrack-Package~31bf3856ad364e35~amd64~~10.0.19041.1
others=(Package_for_KB5005565~31bf3856ad364e35~amd64~~19041.1237.1.5 Microsoft-Windows-Printing-XPSServices-Package~31bf3856ad364e35~amd64~~10.0.19041.1)
printf '%s\n' "${others[0]}" $track "${others[1]}" > "$DISM_PACKAGES"
run Microsoft-Windows-DiagTrack
[[ $code = 0 && $out == *"Going to remove $track..."* ]]
check "removes the DiagTrack package"
[ "$(cat "$DISM_PACKAGES")" = "$(printf '%s\n' "${others[@]}")" ]
check "the other packages stay"

run No-Such-Package
[[ $code = 1 && $out == *"Paket nicht gefunden. Sehr gut. :)"* ]]
check "a package that isn't installed"

run
[[ $code = 1 && $out == *"Bitte Paketname angeben."* ]]
check "no argument gives the usage"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
