#!/bin/bash
# Starts MariaDB on this machine and loads the practice database (db/schema.sql) with the user that db/insight.ini names;
# DB=name loads another database under that name (one a clone).
cd "$(dirname "$0")"
DB=${DB:-insight}
service mariadb start >/dev/null 2>&1 || service mysql start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
for i in $(seq 30); do mariadb -e "SELECT 1" >/dev/null 2>&1 && break; sleep 1; done
mariadb -e "DROP DATABASE IF EXISTS $DB; CREATE DATABASE $DB;
  CREATE USER IF NOT EXISTS 'crystal'@'127.0.0.1' IDENTIFIED BY 'crystal'; CREATE USER IF NOT EXISTS 'crystal'@'localhost' IDENTIFIED BY 'crystal';
  GRANT ALL ON $DB.* TO 'crystal'@'127.0.0.1'; GRANT ALL ON $DB.* TO 'crystal'@'localhost'; SET GLOBAL sql_mode='';"
mariadb $DB < schema.sql
