-- Part of the SQL Server stand-in (stubs/SqlServer): the pr_ipad_pos_* stored procedures the
-- program calls, as SQLite scripts. Each one starts at a line "-- procedure: name"; it takes its
-- arguments in the callers' order as @p1..@pn (and by name where the caller names them). A result
-- whose columns are all named "@x" sets output parameter @x. ProcedureResult callers read the
-- columns result ('Y' or 'N') and message.

-- procedure: pr_ipad_pos_getcoininfo
-- @p1 Id (payment flag, may be empty), @p2 Code (payment way)
select pay_way as Pay_way, pay_name as Pay_name, rate as Rate from t_bd_payment_info
where pay_way = @p2 and (coalesce(@p1, '') = '' or pay_flag = @p1);

-- procedure: pr_ipad_pos_checkposgrant_new
-- @p1 branch, @p2 operator, @p3 password as stored, @p4 grant asked for
select case when o.oper_pw = @p3 and exists(select 1 from t_sys_pos_grant g where g.oper_id = o.oper_id and g.grant_id = @p4)
            then 'Y' else 'N' end as isgrant,
       o.oper_id as operId, o.oper_name as operName, o.limit_discount as limitdiscount, o.save_discount as savediscount
from t_sys_operator o where o.oper_id = @p2;

-- procedure: pr_ipad_pos_getitemsaleprice
-- @p1 branch, @p2 flow number of the lines staged in t_ipad_temp_saleflow, @p3 member card (vip price when given)
select t.flow_id, t.flow_no, t.branch_no, t.item_no, i.item_name, i.unit_no, i.sale_price as source_price,
       case when coalesce(@p3, '') <> '' and i.vip_price > 0 then i.vip_price else i.sale_price end as sale_price,
       t.sale_qnty,
       round(t.sale_qnty * case when coalesce(@p3, '') <> '' and i.vip_price > 0 then i.vip_price else i.sale_price end, 2) as sale_money,
       t.sell_way, t.oper_id, t.sale_man, t.card_no, '0' as IsAddNew, 1 as DiscountRate,
       case when coalesce(@p3, '') <> '' and i.vip_price > 0 then '1' else '0' end as VipFlag,
       i.item_clsno as ClsNo, i.item_brand as BrandNo
from t_ipad_temp_saleflow t join t_bd_item_info i on i.item_no = t.item_no
where t.flow_no = @p2 order by cast(t.flow_id as integer);

-- procedure: pr_ipad_pos_sheet_savepdsheet
-- @p1 new sheet number, @p2 oper_date, @p3 oper_range, @p4 branch, @p5 check_cls, @p6 operator, @p7 memo
-- Opens a stock-taking batch with a snapshot of the branch's stock.
insert into t_im_check_init(sheet_no, oper_date, oper_range, branch_no, check_cls, oper_id, memo, approve_flag, start_time)
values (@p1, coalesce(nullif(@p2, ''), getdate()), @p3, @p4, @p5, @p6, @p7, '0', getdate());
insert into t_im_check_sum(sheet_no, branch_no, item_no, in_price, sale_price, stock_qty, check_qty, balance_qty)
select @p1, s.branch_no, s.item_no, i.price, i.sale_price, s.stock_qty, 0, -s.stock_qty
from t_im_branch_stock s join t_bd_item_info i on i.item_no = s.item_no where s.branch_no = @p4;
select 'Y' as result, '盘点批次[' || @p1 || ']保存成功' as message;

-- procedure: pr_ipad_pos_sheet_selectpdsheet
-- @p1 sheet number or '%', @p2 sheet type, @p3 page size, @p4 page index, @p5 approve flag
-- ('N': open ones, 'Y': approved ones, null or 1: all), @p6 branch
select m.*, b.branch_name from t_im_check_init m left join t_bd_branch_info b on b.branch_no = m.branch_no
where m.sheet_no like @p1 and m.sheet_no like @p2 || '%' and m.branch_no like @p6 || '%'
  and (coalesce(cast(@p5 as text), '1') in ('', '1') or (@p5 = 'N' and m.approve_flag <> '1') or (@p5 = 'Y' and m.approve_flag = '1'))
order by m.sheet_no desc limit @p3 offset (@p4 - 1) * @p3;

-- procedure: pr_ipad_pos_sheet_selectpdsheet_report
-- as pr_ipad_pos_sheet_selectpdsheet, @p7 the batch's range (oper_range)
select m.*, b.branch_name from t_im_check_init m left join t_bd_branch_info b on b.branch_no = m.branch_no
where m.sheet_no like @p1 and m.sheet_no like @p2 || '%' and m.branch_no like @p6 || '%' and m.oper_range = @p7
  and (coalesce(cast(@p5 as text), '1') in ('', '1') or (@p5 = 'N' and m.approve_flag <> '1') or (@p5 = 'Y' and m.approve_flag = '1'))
order by m.sheet_no desc limit @p3 offset (@p4 - 1) * @p3;

-- procedure: pr_ipad_pos_sheet_selectcrsheet
-- @p1 sheet number or '%', @p2 sheet type, @p3 page size, @p4 page index, @p5 branch
select m.*, c.oper_range_name, b.branch_name from t_im_check_master m
left join t_im_check_init c on c.sheet_no = m.check_no left join t_bd_branch_info b on b.branch_no = m.branch_no
where m.sheet_no like @p1 and m.sheet_no like @p2 || '%' and m.branch_no like @p5 || '%'
order by m.sheet_no desc limit @p3 offset (@p4 - 1) * @p3;

-- procedure: pr_ipad_pos_sheet_selectcrmaster
select m.*, c.oper_range_name, b.branch_name from t_im_check_master m
left join t_im_check_init c on c.sheet_no = m.check_no left join t_bd_branch_info b on b.branch_no = m.branch_no
where m.sheet_no = @p1;

-- procedure: pr_ipad_pos_sheet_selectcrdetail
select d.*, i.item_name, i.item_size, i.unit_no from t_im_check_detail d left join t_bd_item_info i on i.item_no = d.item_no
where d.sheet_no = @p1 order by d.flow_id;

-- procedure: pr_ipad_pos_sheet_savecrsheet
-- @p1 sheet number, @p2 sheet type. Takes the count sheet staged in t_ipad_temp_check_*, whose
-- check_no must name an open batch, and counts it into the batch.
delete from t_im_check_detail where sheet_no = @p1 and exists(select 1 from t_ipad_temp_check_master t
    join t_im_check_init c on c.sheet_no = t.check_no and c.approve_flag <> '1' where t.sheet_no = @p1);
delete from t_im_check_master where sheet_no = @p1 and exists(select 1 from t_ipad_temp_check_master t
    join t_im_check_init c on c.sheet_no = t.check_no and c.approve_flag <> '1' where t.sheet_no = @p1);
insert into t_im_check_master(sheet_no, check_no, trans_no, branch_no, oper_range, check_cls, oper_id, oper_date, memo)
select t.sheet_no, t.check_no, @p2, t.branch_no, t.oper_range, t.check_cls, t.oper_id, coalesce(nullif(t.oper_date, ''), getdate()), t.memo
from t_ipad_temp_check_master t join t_im_check_init c on c.sheet_no = t.check_no and c.approve_flag <> '1' where t.sheet_no = @p1;
insert into t_im_check_detail(sheet_no, item_no, in_price, sale_price, real_qty, memo)
select t.sheet_no, t.item_no, t.in_price, t.sale_price, t.real_qty, t.memo from t_ipad_temp_check_detail t
where t.sheet_no = @p1 and exists(select 1 from t_im_check_master m where m.sheet_no = @p1);
update t_im_check_master set sheet_amt = (select coalesce(sum(d.real_qty * d.sale_price), 0) from t_im_check_detail d where d.sheet_no = @p1)
where sheet_no = @p1;
insert into t_im_check_sum(sheet_no, branch_no, item_no, in_price, sale_price, stock_qty)
select distinct m.check_no, m.branch_no, d.item_no, d.in_price, d.sale_price, 0 from t_im_check_detail d
join t_im_check_master m on m.sheet_no = d.sheet_no
where d.sheet_no = @p1 and not exists(select 1 from t_im_check_sum s where s.sheet_no = m.check_no and s.item_no = d.item_no);
update t_im_check_sum set check_qty = (select coalesce(sum(d.real_qty), 0) from t_im_check_detail d join t_im_check_master m on m.sheet_no = d.sheet_no
    where m.check_no = t_im_check_sum.sheet_no and d.item_no = t_im_check_sum.item_no)
where sheet_no = (select check_no from t_im_check_master where sheet_no = @p1);
update t_im_check_sum set balance_qty = check_qty - stock_qty where sheet_no = (select check_no from t_im_check_master where sheet_no = @p1);
select case when exists(select 1 from t_im_check_master where sheet_no = @p1 and check_no = (select check_no from t_ipad_temp_check_master where sheet_no = @p1))
            then 'Y' else 'N' end as result,
       case when exists(select 1 from t_im_check_master where sheet_no = @p1 and check_no = (select check_no from t_ipad_temp_check_master where sheet_no = @p1))
            then '盘点单[' || @p1 || ']保存成功' else '盘点批次不存在或已审核' end as message;
delete from t_ipad_temp_check_detail where sheet_no = @p1;
delete from t_ipad_temp_check_master where sheet_no = @p1;

-- procedure: pr_ipad_pos_sheet_deletecrsheet
-- @p1 sheet type, @p2 sheet number; a count sheet of an approved batch stays.
select case when exists(select 1 from t_im_check_master m join t_im_check_init c on c.sheet_no = m.check_no and c.approve_flag <> '1' where m.sheet_no = @p2)
            then 'Y' else 'N' end as result,
       case when exists(select 1 from t_im_check_master m join t_im_check_init c on c.sheet_no = m.check_no and c.approve_flag <> '1' where m.sheet_no = @p2)
            then '盘点单[' || @p2 || ']已删除' else '盘点单[' || @p2 || ']不存在或批次已审核' end as message;
update t_im_check_sum set check_qty = check_qty - (select coalesce(sum(d.real_qty), 0) from t_im_check_detail d where d.sheet_no = @p2 and d.item_no = t_im_check_sum.item_no)
where sheet_no = (select m.check_no from t_im_check_master m join t_im_check_init c on c.sheet_no = m.check_no and c.approve_flag <> '1' where m.sheet_no = @p2);
update t_im_check_sum set balance_qty = check_qty - stock_qty where sheet_no = (select check_no from t_im_check_master where sheet_no = @p2);
delete from t_im_check_detail where sheet_no = @p2 and exists(select 1 from t_im_check_master m
    join t_im_check_init c on c.sheet_no = m.check_no and c.approve_flag <> '1' where m.sheet_no = @p2);
delete from t_im_check_master where sheet_no = @p2 and exists(select 1 from t_im_check_init c where c.sheet_no = t_im_check_master.check_no and c.approve_flag <> '1');

-- procedure: pr_ipad_pos_sheet_savePdsheetdetail
-- @p1 batch, @p2 branch, @p3 item, @p4 process status, @p5 operator
update t_im_check_sum set process_status = @p4
where sheet_no = @p1 and item_no = @p3 and exists(select 1 from t_im_check_init where sheet_no = @p1 and approve_flag <> '1');
select case when changes() > 0 then 'Y' else 'N' end as result,
       case when changes() > 0 then '' else '商品[' || @p3 || ']不在未审核的盘点批次[' || @p1 || ']中' end as message;

-- procedure: pr_ipad_pos_sheet_approvePdsheet
-- @p1 sheet type, @p2 batch, @p3 operator. The counted quantities become the branch's stock.
update t_im_branch_stock set stock_qty = (select s.check_qty from t_im_check_sum s where s.sheet_no = @p2 and s.item_no = t_im_branch_stock.item_no)
where branch_no = (select branch_no from t_im_check_init where sheet_no = @p2 and approve_flag <> '1')
  and item_no in (select item_no from t_im_check_sum where sheet_no = @p2);
insert into t_im_branch_stock(branch_no, item_no, stock_qty)
select c.branch_no, s.item_no, s.check_qty from t_im_check_sum s join t_im_check_init c on c.sheet_no = s.sheet_no
where s.sheet_no = @p2 and c.approve_flag <> '1'
  and not exists(select 1 from t_im_branch_stock b where b.branch_no = c.branch_no and b.item_no = s.item_no);
update t_im_check_init set approve_flag = '1', confirm_man = @p3, work_date = getdate(), end_time = getdate()
where sheet_no = @p2 and approve_flag <> '1';
select case when changes() > 0 then 'Y' else 'N' end as result,
       case when changes() > 0 then '盘点批次[' || @p2 || ']审核成功' else '盘点批次[' || @p2 || ']不存在或已审核' end as message;

-- procedure: pr_ipad_pos_sheet_selectpdsum
select case when exists(select 1 from t_im_check_init where sheet_no = @p1) then 'Y' else 'N' end as result,
       case when exists(select 1 from t_im_check_init where sheet_no = @p1) then '' else '盘点批次[' || @p1 || ']不存在' end as message;

-- procedure: pr_ipad_pos_sheet_selectpdmaster
select m.*, b.branch_name from t_im_check_init m left join t_bd_branch_info b on b.branch_no = m.branch_no where m.sheet_no = @p1;

-- procedure: pr_ipad_pos_sheet_selectpddetail
select s.*, i.item_name, i.item_size, i.unit_no from t_im_check_sum s left join t_bd_item_info i on i.item_no = s.item_no
where s.sheet_no = @p1 order by s.item_no;

-- procedure: pr_ipad_pos_querypayflow_new
-- @p1 branch, @p2 flow number: the bill's payment lines
select cast(p.flow_id as integer) as flow_id, p.flow_no, p.pay_way, i.pay_name, p.pay_amount, p.coin_rate, p.sell_way, p.sale_amount,
       p.card_no, p.card_id, p.vip_no, p.sale_man, 0 as card_remain_amount, p.oper_date
from t_rm_payflow p left join t_bd_payment_info i on i.pay_way = p.pay_way
where p.branch_no = @p1 and p.flow_no = @p2 order by cast(p.flow_id as integer);

-- procedure: pr_ipad_pos_querysaleflow
-- @p1 branch, @p2 flow number: the bill's sale lines
select s.item_no, i.item_name, s.sale_qnty, s.sale_price, s.source_price, s.sell_way
from t_rm_saleflow s left join t_bd_item_info i on i.item_no = s.item_no
where s.branch_no = @p1 and s.flow_no = @p2 order by cast(s.flow_id as integer);

-- procedure: pr_ipad_pos_sheet_selectsheet
-- @p1 sheet type, @p2 sheet number (part), @p3 approve flag or '%', @p4 operator, @p5 from date,
-- @p6 to date, @p7 page size, @p8 page index, @p9 branch (the sheet's or the receiving one),
-- @p10 source branch, @p11 receiving branch, @p12 granted branches, comma-separated (each may be empty)
select m.*, b.branch_name, d.branch_name as d_branch_name, o.oper_name from t_pm_sheet_master m
left join t_bd_branch_info b on b.branch_no = m.branch_no left join t_bd_branch_info d on d.branch_no = m.d_branch_no
left join t_sys_operator o on o.oper_id = m.oper_id
where m.trans_no like coalesce(@p1, '') || '%' and m.sheet_no like '%' || coalesce(@p2, '') || '%' and m.approve_flag like @p3
  and (coalesce(@p4, '') = '' or m.oper_id = @p4)
  and (coalesce(@p5, '') = '' or m.oper_date >= @p5) and (coalesce(@p6, '') = '' or substr(m.oper_date, 1, 10) <= @p6)
  and (m.branch_no = @p9 or m.d_branch_no = @p9)
  and (coalesce(@p10, '') = '' or m.branch_no = @p10) and (coalesce(@p11, '') = '' or m.d_branch_no = @p11)
  and (coalesce(@p12, '') = '' or ',' || @p12 || ',' like '%,' || m.branch_no || ',%' or ',' || @p12 || ',' like '%,' || m.d_branch_no || ',%')
order by m.sheet_no desc limit @p7 offset (@p8 - 1) * @p7;

-- procedure: pr_ipad_pos_sheet_selectmaster
select m.*, b.branch_name, d.branch_name as d_branch_name, o.oper_name from t_pm_sheet_master m
left join t_bd_branch_info b on b.branch_no = m.branch_no left join t_bd_branch_info d on d.branch_no = m.d_branch_no
left join t_sys_operator o on o.oper_id = m.oper_id
where m.trans_no = @p1 and m.sheet_no = @p2;

-- procedure: pr_ipad_pos_sheet_selectdetail
-- @p1 sheet type, @p2 sheet number, @p3 isIntroduce (not used)
select d.*, i.item_name, i.item_subno, i.item_clsno, i.unit_no, i.item_size, coalesce(s.stock_qty, 0) as stock_qty,
       d.real_qty * d.valid_price as PRICE_AMT
from t_pm_sheet_detail d join t_pm_sheet_master m on m.sheet_no = d.sheet_no
left join t_bd_item_info i on i.item_no = d.item_no left join t_im_branch_stock s on s.branch_no = m.branch_no and s.item_no = d.item_no
where m.trans_no = @p1 and d.sheet_no = @p2 order by d.flow_id;

-- procedure: pr_ipad_pos_sheet_approvesheet
-- @p1 sheet type, @p2 branch, @p3 sheet number, @p4 operator; stopped or approved sheets are refused
update t_pm_sheet_master set approve_flag = '1', confirm_man = @p4, work_date = getdate()
where trans_no = @p1 and sheet_no = @p3 and approve_flag <> '1' and order_status <> '1';
select case when changes() > 0 then 'Y' else 'N' end as result,
       case when changes() > 0 then '单据[' || @p3 || ']审核成功' else '单据[' || @p3 || ']不存在、已审核或已终止' end as message;

-- procedure: pr_ipad_pos_sheet_stopsheet
-- @p1 sheet type, @p2 sheet number, @p3 operator; approved or stopped sheets are refused
update t_pm_sheet_master set order_status = '1', confirm_man = @p3, work_date = getdate()
where trans_no = @p1 and sheet_no = @p2 and approve_flag <> '1' and order_status <> '1';
select case when changes() > 0 then 'Y' else 'N' end as result,
       case when changes() > 0 then '单据[' || @p2 || ']已终止' else '单据[' || @p2 || ']不存在、已审核或已终止' end as message;

-- Reports: @columns is "code:title,..." and @formats each column's format, S (text) or N (number).

-- procedure: pr_ipad_pos_rpt_itemsaleflow
select 'flow_no:小票号,oper_date:销售时间,item_no:商品编码,item_name:商品名称,sale_qnty:数量,sale_price:售价,sale_money:金额,oper_id:收银员' as "@columns",
       'S,S,S,S,N,N,N,S' as "@formats";
select s.flow_id, s.branch_no, b.branch_name, s.flow_no, s.oper_date, i.item_brand, i.item_no, i.item_name, i.item_size, i.unit_no, s.sell_way,
       s.sale_qnty, s.sale_price, s.sale_money, s.source_price, s.source_price * s.sale_qnty as source_money,
       case when s.source_price <> 0 then round(s.sale_price / s.source_price, 4) else 1 end as zkl,
       s.oper_id, o.oper_name, s.sale_man, s.card_no, s.card_id, i.item_subno, i.item_clsno, i.main_supcust, s.spec_flag
from t_rm_saleflow s left join t_bd_item_info i on i.item_no = s.item_no left join t_bd_branch_info b on b.branch_no = s.branch_no
left join t_sys_operator o on o.oper_id = s.oper_id
where s.branch_no like coalesce(@branchNo, '') || '%' and substr(s.oper_date, 1, 10) between substr(@dtStart, 1, 10) and substr(@dtEnd, 1, 10)
  and (coalesce(@cashier, '') = '' or s.oper_id = @cashier) and (coalesce(@saleMan, '') = '' or s.sale_man = @saleMan)
  and (coalesce(@saleWay, '') = '' or s.sell_way = @saleWay) and (coalesce(@flowNo, '') = '' or s.flow_no = @flowNo)
  and (coalesce(@clsNo, '') = '' or i.item_clsno like @clsNo || '%') and (coalesce(@brandNo, '') = '' or i.item_brand = @brandNo)
  and (coalesce(@vipNo, '') = '' or s.card_no = @vipNo)
order by s.oper_date, s.flow_no, cast(s.flow_id as integer);

-- procedure: pr_ipad_pos_rpt_itemsaleflow_total
-- Returns (sell_way B) count against the totals, as in the day report.
select sum(case when s.sell_way = 'B' then -s.sale_qnty else s.sale_qnty end) as sale_qnty,
       sum(case when s.sell_way = 'B' then -s.sale_money else s.sale_money end) as sale_money,
       sum(case when s.sell_way = 'B' then -1 else 1 end * s.source_price * s.sale_qnty) as source_money
from t_rm_saleflow s left join t_bd_item_info i on i.item_no = s.item_no
where s.branch_no like coalesce(@branchNo, '') || '%' and substr(s.oper_date, 1, 10) between substr(@dtStart, 1, 10) and substr(@dtEnd, 1, 10)
  and (coalesce(@cashier, '') = '' or s.oper_id = @cashier) and (coalesce(@saleMan, '') = '' or s.sale_man = @saleMan)
  and (coalesce(@saleWay, '') = '' or s.sell_way = @saleWay) and (coalesce(@flowNo, '') = '' or s.flow_no = @flowNo)
  and (coalesce(@clsNo, '') = '' or i.item_clsno like @clsNo || '%') and (coalesce(@brandNo, '') = '' or i.item_brand = @brandNo)
  and (coalesce(@vipNo, '') = '' or s.card_no = @vipNo);

-- procedure: pr_ipad_pos_rpt_salepayflow
select 'flow_no:小票号,oper_date:销售时间,pay_way:付款方式,pay_amount:付款金额,rmbAmt:折合金额,oper_id:收银员' as "@columns", 'S,S,S,N,N,S' as "@formats";
select p.branch_no, b.branch_name, p.flow_no, p.oper_date, p.sell_way, p.sale_amount as sale_money, p.pay_way, p.coin_rate, p.pay_amount,
       p.pay_amount * coalesce(p.coin_rate, 1) as rmbAmt, p.card_no, p.vip_no, p.card_id, p.oper_id, o.oper_name, p.sale_man, p.voucher_no, p.memo
from t_rm_payflow p left join t_bd_branch_info b on b.branch_no = p.branch_no left join t_sys_operator o on o.oper_id = p.oper_id
where p.branch_no like coalesce(@branchNo, '') || '%' and substr(p.oper_date, 1, 10) between substr(@dtStart, 1, 10) and substr(@dtEnd, 1, 10)
  and (coalesce(@cashier, '') = '' or p.oper_id = @cashier) and (coalesce(@saleMan, '') = '' or p.sale_man = @saleMan)
  and (coalesce(@saleWay, '') = '' or p.sell_way = @saleWay) and (coalesce(@flowNo, '') = '' or p.flow_no = @flowNo)
  and (coalesce(@vipNo, '') = '' or p.vip_no = @vipNo)
order by p.oper_date, p.flow_no, cast(p.flow_id as integer);

-- procedure: pr_ipad_pos_rpt_salepayflow_total
select sum(case when p.sell_way = 'B' then -p.sale_amount else p.sale_amount end) as sale_money,
       sum(case when p.sell_way = 'B' then -p.pay_amount else p.pay_amount end) as pay_amount,
       sum(case when p.sell_way = 'B' then -1 else 1 end * p.pay_amount * coalesce(p.coin_rate, 1)) as rmbAmt
from t_rm_payflow p
where p.branch_no like coalesce(@branchNo, '') || '%' and substr(p.oper_date, 1, 10) between substr(@dtStart, 1, 10) and substr(@dtEnd, 1, 10)
  and (coalesce(@cashier, '') = '' or p.oper_id = @cashier) and (coalesce(@saleMan, '') = '' or p.sale_man = @saleMan)
  and (coalesce(@saleWay, '') = '' or p.sell_way = @saleWay) and (coalesce(@flowNo, '') = '' or p.flow_no = @flowNo)
  and (coalesce(@vipNo, '') = '' or p.vip_no = @vipNo);

-- procedure: pr_ipad_pos_rpt_saledaytotal
-- Sales per item: sell_way B is a return, C a gift, any other a sale.
select 'item_no:商品编码,item_name:商品名称,sale_qty:销售数量,sale_amt:销售金额,ret_qty:退货数量,sub_qty:小计数量,sub_amt:小计金额' as "@columns",
       'S,S,N,N,N,N,N' as "@formats";
select i.item_no, i.item_name, i.item_size, i.unit_no, i.item_subno, i.item_clsno,
       sum(case when s.sell_way not in ('B', 'C') then s.sale_qnty else 0 end) as sale_qty,
       sum(case when s.sell_way not in ('B', 'C') then s.sale_money else 0 end) as sale_amt,
       sum(case when s.sell_way = 'B' then s.sale_qnty else 0 end) as ret_qty, sum(case when s.sell_way = 'B' then s.sale_money else 0 end) as ret_amt,
       sum(case when s.sell_way = 'C' then s.sale_qnty else 0 end) as giv_qty, sum(case when s.sell_way = 'C' then s.sale_money else 0 end) as giv_amt,
       sum(case when s.sell_way = 'B' then -s.sale_qnty else s.sale_qnty end) as sub_qty,
       sum(case when s.sell_way = 'B' then -s.sale_money else s.sale_money end) as sub_amt,
       round(sum(s.sale_money) / nullif(sum(s.sale_qnty), 0), 2) as avg_saleprice
from t_rm_saleflow s join t_bd_item_info i on i.item_no = s.item_no
where s.branch_no like coalesce(@branchNo, '') || '%' and substr(s.oper_date, 1, 10) between substr(@dateBegin, 1, 10) and substr(@dateEnd, 1, 10)
  and (coalesce(@clsNo, '') = '' or i.item_clsno like @clsNo || '%') and (coalesce(@brandNo, '') = '' or i.item_brand = @brandNo)
  and (coalesce(@itemNo, '') = '' or i.item_no = @itemNo) and (coalesce(@itemSubNo, '') = '' or i.item_subno = @itemSubNo)
  and (coalesce(@itemRem, '') = '' or i.item_subname like '%' || @itemRem || '%') and (coalesce(@supNo, '') = '' or i.main_supcust = @supNo)
group by i.item_no order by i.item_no;

-- procedure: pr_ipad_pos_rpt_saledaytotal_sum
select sum(case when s.sell_way not in ('B', 'C') then s.sale_qnty else 0 end) as sale_qty,
       sum(case when s.sell_way not in ('B', 'C') then s.sale_money else 0 end) as sale_amt,
       sum(case when s.sell_way = 'B' then s.sale_qnty else 0 end) as ret_qty,
       sum(case when s.sell_way = 'B' then -s.sale_qnty else s.sale_qnty end) as sub_qty,
       sum(case when s.sell_way = 'B' then -s.sale_money else s.sale_money end) as sub_amt
from t_rm_saleflow s join t_bd_item_info i on i.item_no = s.item_no
where s.branch_no like coalesce(@branchNo, '') || '%' and substr(s.oper_date, 1, 10) between substr(@dateBegin, 1, 10) and substr(@dateEnd, 1, 10)
  and (coalesce(@clsNo, '') = '' or i.item_clsno like @clsNo || '%') and (coalesce(@brandNo, '') = '' or i.item_brand = @brandNo)
  and (coalesce(@itemNo, '') = '' or i.item_no = @itemNo) and (coalesce(@itemSubNo, '') = '' or i.item_subno = @itemSubNo)
  and (coalesce(@itemRem, '') = '' or i.item_subname like '%' || @itemRem || '%') and (coalesce(@supNo, '') = '' or i.main_supcust = @supNo);

-- procedure: pr_ipad_pos_rpt_itemstock
-- The stock of @queryBranchNo, or of @branchNo when it is empty.
select 'branch_no:门店,item_no:商品编码,item_name:商品名称,stock_qty:库存数量,stock_amt:库存金额,stock_sale:售价金额' as "@columns", 'S,S,S,N,N,N' as "@formats";
select s.branch_no, b.branch_name, i.item_clsno, i.item_no, i.item_name, s.stock_qty, i.price as cost_price, s.stock_qty * i.price as stock_amt,
       i.sale_price, s.stock_qty * i.sale_price as stock_sale, i.unit_no, i.item_size, i.item_subno, i.item_brand
from t_im_branch_stock s join t_bd_item_info i on i.item_no = s.item_no left join t_bd_branch_info b on b.branch_no = s.branch_no
where s.branch_no = coalesce(nullif(@queryBranchNo, ''), @branchNo)
  and (coalesce(@clsNo, '') = '' or i.item_clsno like @clsNo || '%') and (coalesce(@brandNo, '') = '' or i.item_brand = @brandNo)
  and (coalesce(@itemNo, '') = '' or i.item_no = @itemNo) and (coalesce(@itemSubNo, '') = '' or i.item_subno = @itemSubNo)
  and (coalesce(@itemRem, '') = '' or i.item_subname like '%' || @itemRem || '%') and (coalesce(@itemName, '') = '' or i.item_name like '%' || @itemName || '%')
order by i.item_no;

-- procedure: pr_ipad_pos_rpt_itemstock_total
select sum(s.stock_qty) as stock_qty, sum(s.stock_qty * i.price) as stock_amt, sum(s.stock_qty * i.sale_price) as stock_sale
from t_im_branch_stock s join t_bd_item_info i on i.item_no = s.item_no
where s.branch_no = coalesce(nullif(@queryBranchNo, ''), @branchNo)
  and (coalesce(@clsNo, '') = '' or i.item_clsno like @clsNo || '%') and (coalesce(@brandNo, '') = '' or i.item_brand = @brandNo)
  and (coalesce(@itemNo, '') = '' or i.item_no = @itemNo) and (coalesce(@itemSubNo, '') = '' or i.item_subno = @itemSubNo)
  and (coalesce(@itemRem, '') = '' or i.item_subname like '%' || @itemRem || '%') and (coalesce(@itemName, '') = '' or i.item_name like '%' || @itemName || '%');

-- General queries (GeneralQuery.Query): pr_ipad_pos_query_<ReportName>, paged by @PageSize and @PageIndex.

-- procedure: pr_ipad_pos_query_GoodItemQuery
-- @item_no or @item_name (part), @branch_no for the stock
select i.item_no, i.item_name, i.item_subno, i.item_size, i.unit_no, i.item_clsno, i.main_supcust, i.price, i.sale_price, i.vip_price,
       i.base_price, coalesce(s.stock_qty, 0) as stock_qty, i.item_stock, i.combine_sta
from t_bd_item_info i left join t_im_branch_stock s on s.item_no = i.item_no and s.branch_no = @branch_no
where (coalesce(@item_no, '') = '' or i.item_no = @item_no) and (coalesce(@item_name, '') = '' or i.item_name like '%' || @item_name || '%')
order by i.item_no limit @PageSize offset (@PageIndex - 1) * @PageSize;

-- procedure: pr_ipad_pos_query_SaleQuery
-- Sales per branch and item from @date_begin to @date_end, optionally of one @branch_no
select s.branch_no, s.item_no, i.item_name, i.item_size, i.unit_no, sum(case when s.sell_way = 'B' then -s.sale_qnty else s.sale_qnty end) as sale_qty,
       sum(case when s.sell_way = 'B' then -s.sale_money else s.sale_money end) as sale_amt,
       i.main_supcust as supcust_no, substr(min(s.oper_date), 1, 10) as oper_date
from t_rm_saleflow s left join t_bd_item_info i on i.item_no = s.item_no
where (coalesce(@branch_no, '') = '' or s.branch_no = @branch_no)
  and substr(s.oper_date, 1, 10) between coalesce(@date_begin, '0000') and coalesce(@date_end, '9999')
group by s.branch_no, s.item_no order by s.branch_no, s.item_no limit @PageSize offset (@PageIndex - 1) * @PageSize;

-- procedure: pr_ipad_pos_query_BranchInfoQuery
select branch_no, branch_name from t_bd_branch_info where (coalesce(@branch_name, '') = '' or branch_name like '%' || @branch_name || '%')
order by branch_no limit @PageSize offset (@PageIndex - 1) * @PageSize;
