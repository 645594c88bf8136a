#!/usr/bin/env bash
# Stand-in for the catalog site maps-catalog.example: serves stubs/catalog as static files on
# 127.0.0.1:80 and points the site's name at this machine in /etc/hosts (needs root).
# The requests it receives are logged in stubs/catalog.log.
set -eu
cd "$(dirname "$0")"
grep -q " maps-catalog.example" /etc/hosts || echo "127.0.0.1 maps-catalog.example" >> /etc/hosts
up() { python3 -c "import urllib.request; urllib.request.urlopen('http://maps-catalog.example/Maps/Log/Best.txt')" 2>/dev/null; }
up && exit 0
nohup python3 -m http.server 80 --bind 127.0.0.1 --directory catalog > catalog.log 2>&1 &
for try in $(seq 50); do up && exit 0; sleep 0.2; done
echo "the catalog stand-in did not start" >&2
exit 1
