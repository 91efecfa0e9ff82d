#!/usr/bin/env bash
# Starts the Oracle stand-in: Debian's PostgreSQL on localhost, with the sample user TEST1
# (password test1pw) whose database holds the data dictionary (oracle-dictionary.sql) and the
# sample schema (sample-schema.sql). Run as root; each run loads the sample anew.
set -euo pipefail
cd "$(dirname "$0")"

pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start

su postgres -c "PGOPTIONS=--client-min-messages=warning psql -q -v ON_ERROR_STOP=1 \
    -c 'DROP DATABASE IF EXISTS test1' \
    -c 'DROP ROLE IF EXISTS test1' \
    -c \"CREATE ROLE test1 LOGIN PASSWORD 'test1pw'\" \
    -c 'CREATE DATABASE test1 OWNER test1'"

PGPASSWORD=test1pw psql -q -v ON_ERROR_STOP=1 -h localhost -U test1 -d test1 \
    -f oracle-dictionary.sql -f sample-schema.sql
