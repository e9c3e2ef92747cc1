-- Part of the SQL Server stand-in (stubs/SqlServer): the tables of the back-office database
-- that the program's SQL and procedures use, in SQLite.
create table if not exists t_sys_system(sys_var_id text primary key, sys_var_name text, sys_var_value text, is_changed text, sys_var_desc text, sys_ver_flag text, sys_inited text, memo text);
