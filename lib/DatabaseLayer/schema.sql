-- Schema of the DatabaseLayer tables, applied by DataBaseConnection.Connect().
-- One table per class cls<TABLE>_TB; the column order is the order in which callers read by position.
-- Dates are yyyyMMdd text, times HHmmss / HH:mm:ss / yyyyMMddHHmmss text.

CREATE TABLE IF NOT EXISTS MAST_FP_INSTRUMENT (
    INSTRUMENT_ID text,
    INSTRUMENT_NM text,
    FP_MASTER_TYP integer,
    NOTIONAL double precision,
    PRICE double precision,
    QUANTITY double precision,
    CURR text,
    FX_RATE double precision,
    EFFECTIVE_DT text,
    MATURITY_DT text,
    COMPOSITE_ID text,
    COMPOSITE_TYP integer,
    BOOK_CD text,
    BOOKED_DT text,
    CLOSED_DT text
);
CREATE INDEX IF NOT EXISTS ix_mast_fp_instrument_key ON MAST_FP_INSTRUMENT (INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS HITM_FP_GREEKRESULT (
    FP_GREEKRESULT_ID text,
    CALC_DT text,
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    SEQ integer,
    UNDERLYING_ID text,
    UNDERLYING_VALUE double precision,
    DELTA double precision,
    GAMMA double precision,
    VEGA double precision,
    CALC_PRICE double precision,
    CALCULATED_FLAG integer,
    CALCULATED_TIME text,
    CALCULATE_TYP integer
);
CREATE INDEX IF NOT EXISTS ix_hitm_fp_greekresult_key ON HITM_FP_GREEKRESULT (CALC_DT, INSTRUMENT_ID, SEQ);
CREATE TABLE IF NOT EXISTS HITM_FP_POSITION (
    POSITION_ID text,
    POSITION_DT text,
    BOOK_CD text,
    INSTRUMENT_ID text,
    FP_MASTER_TYP integer,
    INSTRUMENT_QNT double precision,
    EVAL_CURR text,
    CURR_RATE double precision,
    NOTIONAL_AMT double precision,
    ACCOUNT_AMT double precision,
    ACCOUNT_UNIT double precision,
    ACCOUNT_INDEX double precision,
    EVAL_AMT double precision,
    EVAL_PRICE double precision,
    EVAL_ACCOUNT_PL double precision,
    TRADE_PROFIT double precision,
    TRADE_LOSS double precision,
    TRADE_TOTAL double precision,
    TRANSACTION_FEE double precision,
    ETC_PL double precision,
    TOTAL_ACCOUNT_PL double precision,
    DAILY_EVAL_PL double precision,
    DAILY_TOTAL_PL double precision
);
CREATE INDEX IF NOT EXISTS ix_hitm_fp_position_key ON HITM_FP_POSITION (POSITION_DT, INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS HDAT_CURVEDATA (
    REF_DT text,
    CURVE_CD text,
    RATE_TYP integer,
    TENOR_SEQ integer,
    TENOR text,
    RATE double precision
);
CREATE INDEX IF NOT EXISTS ix_hdat_curvedata_key ON HDAT_CURVEDATA (REF_DT, CURVE_CD, RATE_TYP, TENOR_SEQ);
CREATE TABLE IF NOT EXISTS HDAT_MARKETDATA (
    REF_DT text,
    INDEX_CD text,
    LAST double precision
);
CREATE INDEX IF NOT EXISTS ix_hdat_marketdata_key ON HDAT_MARKETDATA (REF_DT, INDEX_CD);
CREATE TABLE IF NOT EXISTS HDAT_BATCHJOB_RESULT (
    CALC_DT text,
    BATCH_JOB_ID integer,
    START_TIME text,
    END_TIME text,
    DURATION_TIME text,
    STATUS integer
);
CREATE INDEX IF NOT EXISTS ix_hdat_batchjob_result_key ON HDAT_BATCHJOB_RESULT (CALC_DT, BATCH_JOB_ID);
CREATE TABLE IF NOT EXISTS MAST_BOOKINFO (
    BOOK_CD text,
    BOOK_NM text,
    PARENT_BOOK_CD text,
    OPEN_DT text,
    CLOSE_DT text,
    DESCRIPTION text
);
CREATE INDEX IF NOT EXISTS ix_mast_bookinfo_key ON MAST_BOOKINFO (BOOK_CD);
CREATE TABLE IF NOT EXISTS HITM_CASH_INSTOCK (
    CASH_MAST_ID text,
    BOOK_CD text,
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    CASHFLOW_DT text,
    CASHFLOW_TYP integer,
    CURR text,
    SEQ integer,
    IN_OUT integer,
    NOTIONAL double precision,
    CASHFLOW double precision,
    CASHFLOW_DOMESTIC double precision
);
CREATE INDEX IF NOT EXISTS ix_hitm_cash_instock_key ON HITM_CASH_INSTOCK (CASH_MAST_ID);
CREATE TABLE IF NOT EXISTS HITM_TRADEINFO (
    TRADE_ID text,
    INSTRUMENT_ID text,
    BOOK_CD text,
    TRADE_DT text,
    TRADE_TM text,
    TRADE_SEQ integer,
    TRADE_TYP integer,
    FP_MASTER_TYP integer,
    TRADE_UNIT double precision,
    TRADE_MULTIPLIER double precision,
    TRADE_CURR text,
    CURR_RATE double precision,
    TRADE_INDEX double precision,
    TRADE_INDEXUNIT double precision,
    BUY_SELL integer,
    TRADE_QNT double precision,
    TRADE_NOTIONAL_AMT double precision,
    ACCOUNT_AMT double precision,
    TRADE_FEE double precision,
    TRADE_PL double precision,
    TRADE_FEE_PAYMENT_DT text,
    COUNTER_ID text,
    BOOKED_FLAG integer
);
CREATE INDEX IF NOT EXISTS ix_hitm_tradeinfo_key ON HITM_TRADEINFO (TRADE_ID);
CREATE TABLE IF NOT EXISTS HITM_FP_CASHFLOWRESULT (
    FP_CASHFLOW_RESULT_ID text,
    CALC_DT text,
    CASHFLOW_DT text,
    CASHFLOW_TYP integer,
    SEQ integer,
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    PAY_REC integer,
    NOTIONAL double precision,
    CASHFLOW double precision,
    DISCOUNT_FACTOR double precision,
    CALCULATED_TIME text,
    CALCULATE_TYP integer,
    DAYCOUNTER text,
    YEARFRAC double precision,
    ACCRUAL double precision,
    RATE double precision
);
CREATE INDEX IF NOT EXISTS ix_hitm_fp_cashflowresult_key ON HITM_FP_CASHFLOWRESULT (FP_CASHFLOW_RESULT_ID);
CREATE TABLE IF NOT EXISTS SET_EVALUATIONCURVE (
    SETTING_ID text,
    INDEX_CD text,
    CURVE_ID text
);
CREATE INDEX IF NOT EXISTS ix_set_evaluationcurve_key ON SET_EVALUATIONCURVE (SETTING_ID, INDEX_CD);
CREATE TABLE IF NOT EXISTS SET_SCENARIO (
    SCENARIO_CD text,
    FP_MASTER_TYP integer,
    CURVE_CD text,
    PARALLEL_SHIFT_UNIT double precision,
    HUMP_SHIFT_UNIT double precision,
    HUMP_CENTER_T double precision,
    STEEPEN_SHIFT_UNIT double precision,
    STEEPEN_CENTER_T double precision
);
CREATE INDEX IF NOT EXISTS ix_set_scenario_key ON SET_SCENARIO (SCENARIO_CD);
CREATE TABLE IF NOT EXISTS MAST_SWAP (
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    NOTIONAL double precision,
    CURR text,
    EFFECTIVE_DT text,
    MATURITY_DT text,
    COUPON_TENOR text,
    MATURITY_TENOR text,
    PAY_REC integer,
    FIXED_LEG_BDC integer,
    FIXED_LEG_DC integer,
    FLOATING_LEG_BDC integer,
    FLOATING_LEG_DC integer
);
CREATE INDEX IF NOT EXISTS ix_mast_swap_key ON MAST_SWAP (INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS MAST_VANILLA_SWAP_INFO (
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    NOTIONAL double precision,
    CURR text,
    EFFECTIVE_DT text,
    MATURITY_DT text,
    COUPON_TENOR text,
    MATURITY_TENOR text,
    PAY_REC integer,
    FIXED_LEG_BDC integer,
    FIXED_LEG_DC integer,
    FLOATING_LEG_BDC integer,
    FLOATING_LEG_DC integer
);
CREATE INDEX IF NOT EXISTS ix_mast_vanilla_swap_info_key ON MAST_VANILLA_SWAP_INFO (INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS MAST_LEGINFO_FIXED (
    INSTRUMENT_ID text,
    LEG_TYP integer,
    NOTIONAL double precision,
    CURR text,
    EFFECTIVE_DT text,
    MATURITY_DT text,
    LEG_TENOR text,
    FIXED_RATE double precision
);
CREATE INDEX IF NOT EXISTS ix_mast_leginfo_fixed_key ON MAST_LEGINFO_FIXED (INSTRUMENT_ID, LEG_TYP);
CREATE TABLE IF NOT EXISTS MAST_LEGINFO_VANILLA_FLOATING (
    INSTRUMENT_ID text,
    LEG_TYP integer,
    NOTIONAL double precision,
    CURR text,
    EFFECTIVE_DT text,
    MATURITY_DT text,
    LEG_TENOR text,
    FIXING_INDEX_CD text,
    GREARING double precision,
    SPREAD double precision,
    CAP double precision,
    FLOOR double precision,
    INARREAR integer
);
CREATE INDEX IF NOT EXISTS ix_mast_leginfo_vanilla_floating_key ON MAST_LEGINFO_VANILLA_FLOATING (INSTRUMENT_ID, LEG_TYP);
CREATE TABLE IF NOT EXISTS MAST_CF_FIXED (
    LEG_ID text,
    LEG_TYP integer,
    SEQ integer,
    PAY_RECEIVE integer,
    NOTIONAL double precision,
    CALC_START_DT text,
    CALC_END_DT text,
    PAYMENT_DT text,
    CASHFLOW_DT text,
    FIXED_RATE double precision
);
CREATE INDEX IF NOT EXISTS ix_mast_cf_fixed_key ON MAST_CF_FIXED (LEG_ID, SEQ);
CREATE TABLE IF NOT EXISTS MAST_CF_VANILLA_FLOATING (
    LEG_ID text,
    LEG_TYP integer,
    SEQ integer,
    PAY_RECEIVE integer,
    NOTIONAL double precision,
    CALC_START_DT text,
    CALC_END_DT text,
    PAYMENT_DT text,
    CASHFLOW_DT text,
    FIXING_DT text,
    FIXING_INDEX_CD text,
    GREARING double precision,
    SPREAD double precision,
    FIXED_FIXING double precision,
    FIXED_FIXING_CALCLATED integer,
    FIXING_CALCLATION_TYP integer
);
CREATE INDEX IF NOT EXISTS ix_mast_cf_vanilla_floating_key ON MAST_CF_VANILLA_FLOATING (LEG_ID, SEQ);
CREATE TABLE IF NOT EXISTS MAST_CF_SIMPLE (
    LEG_ID text,
    LEG_TYP integer,
    SEQ integer,
    PAY_RECEIVE integer,
    NOTIONAL double precision,
    AMOUNT double precision,
    CALC_START_DT text,
    CALC_END_DT text,
    CASHFLOW_DT text,
    PAYMENT_DT text
);
CREATE INDEX IF NOT EXISTS ix_mast_cf_simple_key ON MAST_CF_SIMPLE (LEG_ID, SEQ);
CREATE TABLE IF NOT EXISTS MAST_LEG (
    LEG_ID text,
    INSTRUMENT_ID text,
    LEG_TYP integer,
    PAY_RECEIVE integer
);
CREATE INDEX IF NOT EXISTS ix_mast_leg_key ON MAST_LEG (LEG_ID);
CREATE TABLE IF NOT EXISTS MAST_INDEXFUTURES (
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    NOTIONAL double precision,
    QUANTITY integer,
    INDEX_MULTIPLIER double precision,
    UNDERLYING_INDEX_CD text,
    CURR text,
    EFFECTIVE_DT text,
    MATURITY_DT text
);
CREATE INDEX IF NOT EXISTS ix_mast_indexfutures_key ON MAST_INDEXFUTURES (INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS MAST_INDEXOPTION (
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    NOTIONAL double precision,
    QUANTITY integer,
    INDEX_MULTIPLIER double precision,
    UNDERLYING_INDEX_CD text,
    CURR text,
    EFFECTIVE_DT text,
    MATURITY_DT text,
    OPTION_TYP integer,
    STRIKE double precision
);
CREATE INDEX IF NOT EXISTS ix_mast_indexoption_key ON MAST_INDEXOPTION (INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS MAST_FTP_DEPOSITELOAN (
    INSTRUMENT_ID text,
    INSTRUMENT_TYP integer,
    NOTIONAL double precision,
    QUANTITY double precision,
    CURR text,
    DEPOSITELOAN_TYP integer,
    INDEX_CD text,
    INDEX_RATE double precision,
    SPREAD double precision,
    EFFECTIVE_DT text,
    MATURITY_DT text
);
CREATE INDEX IF NOT EXISTS ix_mast_ftp_depositeloan_key ON MAST_FTP_DEPOSITELOAN (INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS TRADABLE_KRX_INDEXFUTURES (
    INST_KRX_CD text,
    INST_NM text,
    INDEX_MULTIPLIER double precision,
    UNDERLYING_CD text,
    EFFECTIVE_DT text,
    MATURITY_DT text
);
CREATE INDEX IF NOT EXISTS ix_tradable_krx_indexfutures_key ON TRADABLE_KRX_INDEXFUTURES (INST_KRX_CD);
CREATE TABLE IF NOT EXISTS TRADABLE_KRX_INDEXOPTION (
    INST_KRX_CD text,
    INST_NM text,
    INST_BROKER_CD text,
    BROKER_CD text,
    UNDERLYING_CD text,
    OPTION_TYP integer,
    STRIKE double precision,
    INDEX_MULTIPLIER double precision,
    MATURITY_DT text
);
CREATE INDEX IF NOT EXISTS ix_tradable_krx_indexoption_key ON TRADABLE_KRX_INDEXOPTION (INST_KRX_CD);
CREATE TABLE IF NOT EXISTS TRADABLE_OTC_VANILLA_IRS (
    INST_CD text,
    MATURITY_TENOR text,
    LEG_TENOR text,
    FLOATING_INDEX_CD text
);
CREATE INDEX IF NOT EXISTS ix_tradable_otc_vanilla_irs_key ON TRADABLE_OTC_VANILLA_IRS (INST_CD);
CREATE TABLE IF NOT EXISTS HITM_FP_PARTIALRHO_RESULT (
    CALC_DT text,
    INSTRUMENT_ID text,
    CURVE_CD text,
    TENOR text,
    PARTIAL_RHO double precision
);
CREATE INDEX IF NOT EXISTS ix_hitm_fp_partialrho_result_key ON HITM_FP_PARTIALRHO_RESULT (CALC_DT, INSTRUMENT_ID, TENOR);
CREATE TABLE IF NOT EXISTS HITM_CALENDAR (
    COUNTRY_TYP integer,
    HOLIDAY_DT text,
    DESCRIPTION text
);
CREATE INDEX IF NOT EXISTS ix_hitm_calendar_key ON HITM_CALENDAR (COUNTRY_TYP, HOLIDAY_DT);
CREATE TABLE IF NOT EXISTS SCENARIO_GEN_TXT (
    SCENARIO_ID text,
    SCENARIO_NM text,
    REF_DT text,
    SCENARIO_TXT text
);
CREATE INDEX IF NOT EXISTS ix_scenario_gen_txt_key ON SCENARIO_GEN_TXT (SCENARIO_ID);
CREATE TABLE IF NOT EXISTS SCENARIO_GEN_HISTORY_TXT (
    REF_DT text,
    SCENARIO_ID text,
    RESULT_ID text,
    SCENARIO_NM text,
    GEN_SEQ integer,
    GEN_TYPE integer,
    SCENARIO_NUM integer,
    PROCESS_NUM integer,
    T_COUNT integer,
    DT double precision,
    SCENARIO_TXT text,
    STATUS integer,
    STATUS_MESSAGE text,
    GEN_START_TIME text,
    GEN_END_TIME text
);
CREATE INDEX IF NOT EXISTS ix_scenario_gen_history_txt_key ON SCENARIO_GEN_HISTORY_TXT (RESULT_ID, SCENARIO_ID);
CREATE TABLE IF NOT EXISTS CALIBRATE_GEN_TXT (
    CALIBRATE_ID text,
    CALIBRATE_NM text,
    REF_DT text,
    CALIBRATE_TXT text
);
CREATE INDEX IF NOT EXISTS ix_calibrate_gen_txt_key ON CALIBRATE_GEN_TXT (CALIBRATE_ID);
CREATE TABLE IF NOT EXISTS INST_CALC_TXT (
    REF_DT text,
    INSTRUMENT_ID text,
    INST_TXT text
);
CREATE INDEX IF NOT EXISTS ix_inst_calc_txt_key ON INST_CALC_TXT (REF_DT, INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS PARA_CALC_TXT (
    REF_DT text,
    INSTRUMENT_ID text,
    PARA_TXT text
);
CREATE INDEX IF NOT EXISTS ix_para_calc_txt_key ON PARA_CALC_TXT (REF_DT, INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS ENGINE_CALC_TXT (
    REF_DT text,
    INSTRUMENT_ID text,
    ENGINE_TXT text
);
CREATE INDEX IF NOT EXISTS ix_engine_calc_txt_key ON ENGINE_CALC_TXT (REF_DT, INSTRUMENT_ID);
CREATE TABLE IF NOT EXISTS RESULTS_CALC_LIST (
    INSTRUMENT_ID text,
    REF_DT text,
    RESULT_NM text,
    RESULT_VALUE double precision,
    CALCULATE_TYP integer
);
CREATE INDEX IF NOT EXISTS ix_results_calc_list_key ON RESULTS_CALC_LIST (INSTRUMENT_ID, REF_DT, RESULT_NM);
CREATE TABLE IF NOT EXISTS HITM_INSR_GRID_RESULT (
    CALC_DT text,
    GRID_ID text,
    POLICY_ID text,
    UNDERLYING_ID text,
    SHIFT double precision,
    VALUE double precision
);
CREATE INDEX IF NOT EXISTS ix_hitm_insr_grid_result_key ON HITM_INSR_GRID_RESULT (CALC_DT, GRID_ID);
CREATE TABLE IF NOT EXISTS HITM_INSR_GRID_CROSS_RESULT (
    CALC_DT text,
    GRID_ID text,
    POLICY_ID text,
    UNDERLYING_ID1 text,
    UNDERLYING_ID2 text,
    SHIFT1 double precision,
    SHIFT2 double precision,
    VALUE double precision
);
CREATE INDEX IF NOT EXISTS ix_hitm_insr_grid_cross_result_key ON HITM_INSR_GRID_CROSS_RESULT (CALC_DT, GRID_ID);
CREATE TABLE IF NOT EXISTS SCENARIO_FILE_HISTORY (
    FILE_NM text,
    FILE_FULLPATH text,
    FILE_TYPE text,
    SAVE_TIME text,
    OPEN_TIME text
);
CREATE INDEX IF NOT EXISTS ix_scenario_file_history_key ON SCENARIO_FILE_HISTORY (FILE_FULLPATH);
CREATE TABLE IF NOT EXISTS SET_SYSTEM_VARIABLE (
    VARIABLE_NM text,
    VALUE text
);
CREATE INDEX IF NOT EXISTS ix_set_system_variable_key ON SET_SYSTEM_VARIABLE (VARIABLE_NM);
CREATE TABLE IF NOT EXISTS SCENARIO_RESULTS (
    SCENARIO_ID text,
    REF_DT text,
    GEN_TYPE integer,
    SHOCK_NAME text,
    REF_INDEX_CD text,
    CALCULATION text,
    T_COUNT integer
);
CREATE INDEX IF NOT EXISTS ix_scenario_results_key ON SCENARIO_RESULTS (SCENARIO_ID, REF_DT, GEN_TYPE, SHOCK_NAME, CALCULATION);
CREATE TABLE IF NOT EXISTS SCENARIO_SET_INFO (
    SCENARIOSET_ID text,
    SCENARIOSET_NM text,
    DESCRIPTION text
);
CREATE INDEX IF NOT EXISTS ix_scenario_set_info_key ON SCENARIO_SET_INFO (SCENARIOSET_ID);
CREATE TABLE IF NOT EXISTS SCENARIO_SET_TEMPLATE_INFO (
    SCENARIOSET_ID text,
    SCENARIOSET_NM text,
    DESCRIPTION text
);
CREATE INDEX IF NOT EXISTS ix_scenario_set_template_info_key ON SCENARIO_SET_TEMPLATE_INFO (SCENARIOSET_ID);
CREATE TABLE IF NOT EXISTS SCENARIO_SET_REFERENCE (
    SCENARIOSET_ID text,
    SCENARIO_ID text,
    SEQ integer
);
CREATE INDEX IF NOT EXISTS ix_scenario_set_reference_key ON SCENARIO_SET_REFERENCE (SCENARIOSET_ID, SCENARIO_ID);
CREATE TABLE IF NOT EXISTS PROCESS_TEMPLATE_TXT (
    PROCESS_ID text,
    PROCESS_NM text,
    PROCESS_TXT text
);
CREATE INDEX IF NOT EXISTS ix_process_template_txt_key ON PROCESS_TEMPLATE_TXT (PROCESS_ID);
CREATE TABLE IF NOT EXISTS SYS_USER_INFO (
    EMAIL text,
    MODULUS text,
    EXPONENT text,
    LASTTIMESTAMP text
);
CREATE INDEX IF NOT EXISTS ix_sys_user_info_key ON SYS_USER_INFO (EMAIL);
