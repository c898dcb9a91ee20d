#!/usr/bin/env bash
# Installs MariaDB from Debian's packages where it is missing, starts it, gives it the ranking schema
# and the user that the ranking server stand-in logs in as (RANKING_DB's default).
set -e
if ! command -v mariadbd >/dev/null; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb < "$(dirname "$0")/schema.sql"
mariadb -e "CREATE USER IF NOT EXISTS ranking@localhost IDENTIFIED BY 'ranking';
	GRANT ALL ON melvolor_ranking.* TO ranking@localhost;"
