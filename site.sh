#!/usr/bin/env bash
# Sets up and runs the clinic site on this machine (Debian, as root).
#   ./site.sh test    install what is missing, start Firebird, create the database if absent, build,
#                     start the site, run the tests, stop what it started; fails when a test fails
#   ./site.sh serve   the same setup, then serves the site at http://127.0.0.1:8080/ until stopped
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
DB=/var/lib/firebird/3.0/data/clinica.fdb
FCGI_PORT=9000
mkdir -p "$RUN"
pids=()

cleanup() {
	for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
	wait 2>/dev/null || true
	if [ -n "${started_firebird:-}" ]; then /etc/init.d/firebird3.0 stop >/dev/null || true; fi
}
trap cleanup EXIT
trap 'exit 130' INT TERM

install_packages() {
	command -v mono >/dev/null && command -v fastcgi-mono-server4 >/dev/null && command -v nginx >/dev/null &&
		command -v isql-fb >/dev/null && [ -x /etc/init.d/firebird3.0 ] && return
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light \
		firebird3.0-server firebird3.0-utils curl
}

start_firebird() {
	pgrep -x firebird >/dev/null && return
	/etc/init.d/firebird3.0 start
	started_firebird=1
	for _ in $(seq 30); do pgrep -x firebird >/dev/null && return; sleep 1; done
}

# The site's own user (the one web.config names) creates and owns the database. SYSDBA, with the
# password that Debian's package wrote on this machine, only makes that user, through a database
# it drops again (Debian allows no remote connection to the security database).
create_database() {
	[ -f "$DB" ] && return
	# shellcheck disable=SC1091
	. /etc/firebird/3.0/SYSDBA.password
	isql-fb -q -b -user SYSDBA -password "$ISC_PASSWORD" <<-EOF
		CREATE DATABASE 'localhost:$DB';
		CREATE OR ALTER USER CLINICA PASSWORD 'clinica';
		GRANT CREATE DATABASE TO USER CLINICA;
		COMMIT;
		DROP DATABASE;
	EOF
	isql-fb -q -b -user CLINICA -password clinica <<-EOF
		CREATE DATABASE 'localhost:$DB' DEFAULT CHARACTER SET UTF8;
		INPUT db/schema.sql;
	EOF
}

build() {
	dotnet build Clinica.csproj -nologo -v q -clp:ErrorsOnly
}

start_site() {
	fastcgi-mono-server4 --applications=/:"$ROOT/web" --socket=tcp:127.0.0.1:$FCGI_PORT \
		--logfile="$RUN/fastcgi.log" --loglevels=Standard >"$RUN/fastcgi.out" 2>&1 &
	pids+=($!)
	cat >"$RUN/nginx.conf" <<-EOF
		daemon off;
		worker_processes 1;
		pid $RUN/nginx.pid;
		error_log $RUN/nginx-error.log;
		events {}
		http {
			access_log off;
			client_body_temp_path $RUN/body;
			fastcgi_temp_path $RUN/fastcgi;
			server {
				listen 127.0.0.1:8080;
				root $ROOT/web;
				index Default.aspx;
				location / {
					include /etc/nginx/fastcgi_params;
					fastcgi_param PATH_INFO "";
					fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
					fastcgi_pass 127.0.0.1:$FCGI_PORT;
				}
			}
		}
	EOF
	nginx -c "$RUN/nginx.conf" &
	pids+=($!)
	# The first request compiles the pages, so it may take a while.
	for _ in $(seq 120); do
		curl -fs -o /dev/null http://127.0.0.1:8080/Default.aspx && return
		sleep 1
	done
	echo "the site did not start; see $RUN" >&2
	exit 1
}

install_packages
start_firebird
create_database
build
start_site
case "${1:-}" in
	test) dotnet test tests/Clinica.Tests/Clinica.Tests.csproj -nologo ;;
	serve) echo "Serving at http://127.0.0.1:8080/ (Ctrl-C stops)"; wait ;;
	*) echo "usage: $0 test|serve" >&2; exit 2 ;;
esac
