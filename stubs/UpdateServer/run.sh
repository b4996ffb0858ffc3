#!/bin/sh
# Stand-in for the program's update server (WebManager asks it at Config.UpdateUrl): serves www/ on
# 127.0.0.1 with python3's http.server. www/version.txt is the version answer (it can hold no
# comment): first line the newest version, second line the installer's file name relative to the
# update address. www/setup.cmd is a tiny stand-in installer.
# Usage: run.sh PORT, then set UpdateUrl to http://127.0.0.1:PORT/ in the settings file.
exec python3 -m http.server "${1:?usage: run.sh PORT}" --bind 127.0.0.1 --directory "$(dirname "$0")/www"
