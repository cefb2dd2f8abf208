#!/usr/bin/env bash
# Makes a stand-in for an Access file (.mdb) of 천년경영2 or 천년경영3: an SQLite file, which the
# Access stand-ins in stubs/ open, loaded with the plain schemas of this folder.
#   make-mdb.sh FILE SQL...   e.g. make-mdb.sh 'C:\천년경영3\DBS\dbMain.mdb' stubs/sql/j3.sql
# The file is made at exactly the path given, as Mono's File.Exists sees it on Linux (a relative
# Windows path is one file of that name in the current folder). An AUTO_INCREMENT key becomes
# SQLite's INTEGER PRIMARY KEY, which starts again at 1 once the table is emptied.
set -eu
file=$1; shift
rm -f -- "$file"
cat "$@" \
  | perl -0pe 's/(\w+) INT NOT NULL AUTO_INCREMENT(.*?),\s*PRIMARY KEY \(\1\)/$1 INTEGER PRIMARY KEY$2/gs' \
  | sqlite3 -bail "$file"
