#!/usr/bin/env bash
# Starts MariaDB if it is not running, loads the schema, builds, and serves the page on
# http://127.0.0.1:8080/mapping_terminal.aspx until stopped; then stops what it started.
set -e
cd "$(dirname "$0")"
db=
mariadb-admin ping >/dev/null 2>&1 || { service mariadb start; db=started; }
mariadb < db/schema.sql
dotnet build src
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
host=$!
nginx -p "$PWD/" -c conf/nginx.conf -e stderr &
web=$!
trap 'kill $web $host; [ -z "$db" ] || kill $(cat /run/mysqld/mysqld.pid)' EXIT
trap exit INT TERM
wait
