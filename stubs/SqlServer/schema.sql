-- Part of the SQL Server stand-in (stubs/SqlServer): the tables of the back-office database
-- that the program's SQL and the procedures use, in SQLite. Dates are kept as text
-- 'yyyy-MM-dd HH:mm:ss.fff'.
create table if not exists t_sys_system(sys_var_id text primary key, sys_var_name text, sys_var_value text, is_changed text, sys_var_desc text, sys_ver_flag text, sys_inited text, memo text);
create table if not exists t_sys_operator(oper_id text primary key, oper_name text, oper_pw text, oper_type text, branch_no text, limit_discount numeric default 0, save_discount numeric default 0);
create table if not exists t_sys_pos_grant(oper_id text, grant_id text, primary key(oper_id, grant_id));
create table if not exists t_sys_sheetno_flow(sheet_id text, branch_no text, sheet_value text, temp_value text, last_time datetime, primary key(sheet_id, branch_no));
create table if not exists t_bd_branch_info(branch_no text primary key, branch_name text, price_option text, price_ratio numeric, property text, trade_type text, vip_type text, acc_flag text, operator_flag text, branch_clsno text, zbtg_flag text, version_flag text);
create table if not exists t_bd_payment_info(pay_way text primary key, pay_flag text, pay_name text, rate numeric default 1, acc_flag text, jf_flag text);
create table if not exists t_bd_item_info(item_no text primary key, item_subno text, item_name text, item_subname text, item_clsno text, item_brand text, unit_no text, item_size text, product_area text, price numeric default 0, base_price numeric default 0, sale_price numeric default 0, vip_price numeric default 0, combine_sta text default '0', status text default '1', main_supcust text, item_stock text default '1');
create table if not exists t_im_branch_stock(branch_no text, item_no text, stock_qty numeric default 0, primary key(branch_no, item_no));
create table if not exists t_im_sheet_master(sheet_no text primary key, voucher_no text, trans_no text, db_no text, branch_no text, coin_no text, approve_flag text, oper_date datetime, work_date datetime, order_man text, oper_id text, confirm_man text, sheet_amt numeric, com_flag text, memo text);
create table if not exists t_ipad_pos_sheet(iPadUid text, sheet_no text);
create table if not exists t_ipad_temp_saleflow(flow_id text, flow_no text, branch_no text, item_no text, source_price numeric, sale_price numeric, sale_qnty numeric, sale_money numeric, sell_way text, oper_id text, sale_man text, card_no text);
create table if not exists t_rm_saleflow_order(flow_id text, flow_no text, branch_no text, item_no text, source_price numeric, sale_price numeric, sale_qnty numeric, sale_money numeric, sell_way text, oper_id text, oper_date datetime, card_id text, card_no text);
-- Stock taking: a check batch (PD) counted by count sheets (CR); t_im_check_sum holds the batch's
-- stock snapshot and the counted totals per item.
create table if not exists t_im_check_init(sheet_no text primary key, oper_date datetime, oper_range text, oper_range_name text, branch_no text, check_cls text, oper_id text, confirm_man text, work_date datetime, approve_flag text default '0', start_time datetime, end_time datetime, memo text, other1 text, other2 text, other3 numeric default 0, sheet_amt numeric default 0, branch_flag text, com_flag text, num1 numeric default 0, num2 numeric default 0);
create table if not exists t_im_check_sum(sheet_no text, branch_no text, item_no text, in_price numeric default 0, sale_price numeric default 0, stock_qty numeric default 0, check_qty numeric default 0, balance_qty numeric default 0, process_status text default '0', memo text, primary key(sheet_no, item_no));
create table if not exists t_im_check_master(sheet_no text primary key, check_no text, trans_no text, branch_no text, oper_range text, check_cls text, oper_id text, oper_date datetime, approve_flag text default '0', memo text, sheet_amt numeric default 0);
create table if not exists t_im_check_detail(flow_id integer primary key autoincrement, sheet_no text, item_no text, in_price numeric default 0, sale_price numeric default 0, real_qty numeric default 0, recheck_qty numeric default 0, memo text);
create table if not exists t_ipad_temp_check_master(sheet_no text, check_no text, trans_no text, branch_no text, oper_range text, check_cls text, oper_id text, oper_date datetime, memo text);
create table if not exists t_ipad_temp_check_detail(sheet_no text, item_no text, in_price numeric, sale_price numeric, real_qty numeric, memo text);
