#!/usr/bin/env bash
# Serves the page with start.sh, loads the tests' data and runs them; then stops start.sh by its pid.
cd "$(dirname "$0")"
./start.sh &
started=$!
until curl -sf -o /dev/null http://127.0.0.1:8080/mapping_terminal.aspx; do
    kill -0 $started || exit 1
    sleep 1
done
mariadb < tests/seed.sql && dotnet test tests
result=$?
kill $started
wait $started
exit $result
