-- Schema of the DatabaseLayer tables, applied by DataBaseConnection.Connect().
CREATE TABLE IF NOT EXISTS SYS_SCHEMA_INFO (VERSION integer);
