-- procedure: pr_test
select @p1 as a, 'Y' as result;
