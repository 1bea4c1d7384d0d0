#!/usr/bin/env bash
# Builds both parts, starts the service with its start command and checks each job over HTTP.
cd "$(dirname "$0")"
dotnet build 002_RESTFulWCF && dotnet build 001_RestFulTest || exit 1
002_RESTFulWCF/start & trap 'kill $!' EXIT
url=localhost:8300/ef
for i in {1..30}; do curl -sf $url >/dev/null && break; sleep 1; done
passed=0 failed=0
check() {
    if [[ $2 == $3 ]]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL $1: $2"; fi
}
check GET "$(curl -s $url)" '\[{"Id":0,"Name":"Some Author_0"},{"Id":1,"Name":"Some Author_1"},{"Id":2,"Name":"Some Author_2"},{"Id":3,"Name":"Some Author_3"},{"Id":4,"Name":"Some Author_4"}]'
check POST "$(curl -s -d '{"Name":"Ann Lee"}' $url)" '{"Id":0,"Name":"Ann Lee"}'
check "empty POST" "$(curl -s -o /dev/null -w %{http_code} -X POST $url)" 400
check "non-JSON POST" "$(curl -s -o /dev/null -w %{http_code} -d 'Ann Lee' $url)" 400
check client "$(mono 001_RestFulTest/bin/Debug/net48/RestFulTest.exe </dev/null | tr -d '\r')" "*$(for i in {0..4}; do echo "*Some Author_$i, Author Id: $i"; done)*Xml Barber, Author Id: 0"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
