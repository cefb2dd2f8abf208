-- Stand-in for the target database of 천년경영3 C/S (j3_<CS ID>), which the app itself creates and
-- which is not here: only the tables and columns that ValtaVex writes and reads, and the base rows
-- of a new database that the conversion updates in place, in a plain form that MariaDB loads and
-- that make-mdb.sh turns into the Access stand-in (SQLite) for 천년경영3.
-- In MariaDB it goes into a database made with CHARACTER SET utf8mb4.

CREATE TABLE office_category (
  code INT NOT NULL,
  name VARCHAR(50),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE offices (
  code INT NOT NULL,
  office_cate_code INT,
  comp_name VARCHAR(100),
  ceo_name VARCHAR(50),
  comp_sn VARCHAR(20),
  sub_comp_sn VARCHAR(10),
  zipcode VARCHAR(10),
  addr_m VARCHAR(200),
  addr_d VARCHAR(200),
  biz_status VARCHAR(100),
  biz_item VARCHAR(100),
  telno1 VARCHAR(20),
  telno2 VARCHAR(20),
  faxno VARCHAR(20),
  hpno VARCHAR(20),
  hidden TINYINT,
  remarks VARCHAR(255),
  email VARCHAR(100),
  tax_charge_name VARCHAR(50),
  tax_charge_hpno VARCHAR(20),
  tax_charge_email VARCHAR(100),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE storehouses (
  code INT NOT NULL,
  name VARCHAR(50),
  zipcode VARCHAR(10),
  addr_m VARCHAR(200),
  addr_d VARCHAR(200),
  telno VARCHAR(20),
  faxno VARCHAR(20),
  hpno VARCHAR(20),
  hidden TINYINT,
  remarks VARCHAR(255),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE office_x_storehouse (
  ocode INT NOT NULL,
  scode INT NOT NULL,
  PRIMARY KEY (ocode, scode)
);

CREATE TABLE employees (
  code INT NOT NULL,
  name VARCHAR(50),
  ocode INT,
  scode INT,
  joindate DATE,
  leavedate DATE,
  zipcode VARCHAR(10),
  addr_m VARCHAR(200),
  addr_d VARCHAR(200),
  telno VARCHAR(20),
  hpno VARCHAR(20),
  hidden TINYINT,
  remarks VARCHAR(255),
  login_id VARCHAR(50),
  login_passwd VARCHAR(64),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE bank (
  code VARCHAR(3) NOT NULL,
  bankalias VARCHAR(50),
  PRIMARY KEY (code)
);

CREATE TABLE bankbook (
  nidx INT NOT NULL,
  ocode INT,
  bankcode VARCHAR(3),
  name VARCHAR(100),
  acntnumber VARCHAR(50),
  hidden TINYINT,
  remarks VARCHAR(255),
  data_created DATETIME,
  acnt_code VARCHAR(20),
  PRIMARY KEY (nidx)
);

CREATE TABLE bankbook_begin (
  yyyymm INT NOT NULL,
  bankbook_code INT NOT NULL,
  begin_amount DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (yyyymm, bankbook_code)
);

CREATE TABLE account_cust (
  code VARCHAR(20) NOT NULL,
  ocode INT,
  co_name VARCHAR(200),
  comp_sn VARCHAR(50),
  ps_name VARCHAR(50),
  biztype TINYINT,
  hidden TINYINT,
  ccode_type TINYINT,
  ccode INT,
  bankbook_code INT,
  card_code INT,
  PRIMARY KEY (code)
);

CREATE TABLE customer_category (
  code INT NOT NULL,
  name VARCHAR(50),
  remarks VARCHAR(255),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE customers (
  code INT NOT NULL AUTO_INCREMENT,
  code1 VARCHAR(20),
  cust_cate_code INT,
  biztype TINYINT,
  code2 VARCHAR(20),
  ocode INT,
  charge_code INT,
  comp_name VARCHAR(100),
  comp_alias VARCHAR(100),
  ceo_name VARCHAR(50),
  comp_sn VARCHAR(20),
  sub_comp_sn VARCHAR(10),
  zipcode VARCHAR(10),
  addr_m VARCHAR(200),
  addr_d VARCHAR(200),
  biz_status VARCHAR(100),
  biz_item VARCHAR(100),
  telno VARCHAR(20),
  telno2 VARCHAR(20),
  telno3 VARCHAR(20),
  telno4 VARCHAR(20),
  hpno VARCHAR(20),
  faxno VARCHAR(20),
  email VARCHAR(100),
  opendate DATE,
  hidden TINYINT,
  remarks VARCHAR(255),
  cust_bankbook VARCHAR(255),
  memo TEXT,
  tax_charge_name VARCHAR(50),
  tax_charge_hpno VARCHAR(20),
  tax_charge_email VARCHAR(100),
  tradestop_yn TINYINT,
  custshare TINYINT,
  usesmartphone TINYINT,
  vattype TINYINT,
  buy_dcrate DOUBLE,
  sale_price_no INT,
  sale_dcrate DOUBLE,
  limit_amt DOUBLE,
  limit_amt_off_yn TINYINT,
  bankbook_code_sale INT,
  settlement_day INT,
  print_recvbl TINYINT,
  cur_arrear DOUBLE,
  cur_recvbl DOUBLE,
  cur_pt DOUBLE,
  pt_index TINYINT,
  pt_cash DOUBLE,
  pt_card DOUBLE,
  login_id VARCHAR(50),
  login_passwd VARCHAR(64),
  data_created DATETIME,
  smsnonuse TINYINT,
  taxptype TINYINT,
  PRIMARY KEY (code)
);

CREATE TABLE customer_contact (
  ccode INT NOT NULL,
  seq INT NOT NULL,
  name VARCHAR(50),
  duty VARCHAR(20),
  telno VARCHAR(20),
  hpno VARCHAR(20),
  data_created DATETIME,
  PRIMARY KEY (ccode, seq)
);

CREATE TABLE customer_begin_balance (
  yyyymm INT NOT NULL,
  ccode INT NOT NULL,
  begin_arrear DOUBLE,
  begin_recvbl DOUBLE,
  begin_pt DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (yyyymm, ccode)
);

CREATE TABLE product_category (
  code INT NOT NULL,
  parent_code INT,
  code2 VARCHAR(9),
  name VARCHAR(50),
  lv TINYINT,
  cate1_name VARCHAR(50),
  cate2_name VARCHAR(50),
  remarks VARCHAR(20),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE product_category_dc (
  ccode INT NOT NULL,
  prod_cate_code INT NOT NULL,
  dc DOUBLE,
  remarks VARCHAR(255),
  data_created DATETIME,
  PRIMARY KEY (ccode, prod_cate_code)
);

CREATE TABLE product_m (
  code INT NOT NULL AUTO_INCREMENT,
  code1 VARCHAR(20),
  code2 VARCHAR(20),
  prod_cate_code INT,
  name VARCHAR(100),
  norm VARCHAR(100),
  pce_bcode1 VARCHAR(30),
  pce_bcode2 VARCHAR(30),
  pce_bcode3 VARCHAR(30),
  box_bcode1 VARCHAR(30),
  box_bcode2 VARCHAR(30),
  box_bcode3 VARCHAR(30),
  bowl_bcode1 VARCHAR(30),
  bowl_bcode2 VARCHAR(30),
  bowl_bcode3 VARCHAR(30),
  tax_yn TINYINT,
  packqty INT,
  unit VARCHAR(10),
  stock_mng_yn TINYINT,
  set_yn TINYINT,
  hidden TINYINT,
  remarks VARCHAR(100),
  pic1 VARCHAR(255),
  pic2 VARCHAR(255),
  pic3 VARCHAR(255),
  pic4 VARCHAR(255),
  pic5 VARCHAR(255),
  pic6 VARCHAR(255),
  color_code INT,
  color_name VARCHAR(50),
  prod_wt DOUBLE,
  eord_hidden TINYINT,
  eord_stop_yn TINYINT,
  eord_stop_reason VARCHAR(255),
  stockuseup TINYINT,
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE product_d (
  pcode INT NOT NULL,
  ocode INT NOT NULL,
  buyprice DOUBLE,
  saleprice DOUBLE,
  baseprice DOUBLE,
  sale_charge_code INT,
  pointrate DOUBLE,
  cust_buy_code_d INT,
  hidden TINYINT,
  loadplace VARCHAR(50),
  min_optimum_qty DOUBLE,
  max_optimum_qty DOUBLE,
  PRIMARY KEY (pcode, ocode)
);

CREATE TABLE product_buy (
  ocode INT NOT NULL,
  pcode INT NOT NULL,
  ccode INT NOT NULL,
  main_yn TINYINT,
  data_created DATETIME,
  PRIMARY KEY (ocode, pcode, ccode)
);

CREATE TABLE product_loadplace (
  ocode INT NOT NULL,
  pcode INT NOT NULL,
  scode INT NOT NULL,
  loadplace VARCHAR(50),
  min_optimum_qty DOUBLE,
  max_optimum_qty DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (ocode, pcode, scode)
);

CREATE TABLE product_set (
  parent_pcode INT NOT NULL,
  child_pcode INT,
  child_seq INT NOT NULL,
  child_qty DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (parent_pcode, child_seq)
);

CREATE TABLE stock_begin (
  nidx INT NOT NULL AUTO_INCREMENT,
  yyyymm INT,
  pcode INT,
  ocode INT,
  scode INT,
  qty DOUBLE,
  price DOUBLE,
  remarks VARCHAR(200),
  data_created DATETIME,
  PRIMARY KEY (nidx)
);

CREATE TABLE stock_current (
  pcode INT NOT NULL,
  ocode INT NOT NULL,
  scode INT NOT NULL,
  qty DOUBLE,
  PRIMARY KEY (pcode, ocode, scode)
);

CREATE TABLE multi_price (
  nidx INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  biztype TINYINT,
  pcode INT,
  seq INT,
  price DOUBLE,
  price_type TINYINT,
  remarks VARCHAR(200),
  data_created DATETIME,
  PRIMARY KEY (nidx)
);

CREATE TABLE special_dc (
  nidx INT NOT NULL AUTO_INCREMENT,
  pcode INT,
  biztype TINYINT,
  ccode INT,
  dc DOUBLE,
  start_date DATE,
  end_date DATE,
  remarks VARCHAR(200),
  data_created DATETIME,
  PRIMARY KEY (nidx)
);

CREATE TABLE special_price (
  nidx INT NOT NULL AUTO_INCREMENT,
  pcode INT,
  ccode INT,
  biztype TINYINT,
  price DOUBLE,
  start_date DATE,
  end_date DATE,
  remarks VARCHAR(200),
  data_created DATETIME,
  PRIMARY KEY (nidx)
);

CREATE TABLE credit_card (
  nidx INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  biztype TINYINT,
  name VARCHAR(50),
  fee DOUBLE,
  setday INT,
  hidden TINYINT,
  remarks VARCHAR(100),
  cardnumber VARCHAR(30),
  data_created DATETIME,
  PRIMARY KEY (nidx)
);

CREATE TABLE billnote (
  code VARCHAR(20) NOT NULL,
  ocode INT,
  billpart TINYINT,
  billtype TINYINT,
  bankcode VARCHAR(10),
  amount DOUBLE,
  publisher VARCHAR(100),
  issuedate DATE,
  expiredate DATE,
  backsign VARCHAR(100),
  ccode INT,
  dealdate DATE,
  hidden TINYINT,
  remarks VARCHAR(200),
  billstat TINYINT,
  outdate DATE,
  outamount DOUBLE,
  outbigo VARCHAR(200),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE customer_x_product (
  ccode INT NOT NULL,
  pcode INT NOT NULL,
  biztype TINYINT NOT NULL,
  data_created DATETIME,
  PRIMARY KEY (ccode, pcode, biztype)
);

CREATE TABLE customer_x_product_category (
  nidx INT NOT NULL AUTO_INCREMENT,
  ccode INT,
  prod_cate_code INT,
  biztype TINYINT,
  data_created DATETIME,
  PRIMARY KEY (nidx)
);

CREATE TABLE constrt (
  code INT NOT NULL,
  ocode INT,
  const_name VARCHAR(100),
  start_date DATE,
  complete_date DATE,
  remarks VARCHAR(200),
  charge_code INT,
  cust_charge_name VARCHAR(50),
  zipcode VARCHAR(10),
  addr_m VARCHAR(200),
  addr_d VARCHAR(200),
  hpno VARCHAR(20),
  faxno VARCHAR(20),
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE customer_x_constrt (
  ccode INT NOT NULL,
  gcode INT NOT NULL,
  data_created DATETIME,
  PRIMARY KEY (ccode, gcode)
);

CREATE TABLE constrt_begin_balance (
  yyyymm INT NOT NULL,
  ccode INT NOT NULL,
  gcode INT NOT NULL,
  data_created DATETIME,
  PRIMARY KEY (yyyymm, ccode, gcode)
);

CREATE TABLE sale_tax_m (
  midx INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  taxsn INT,
  bookno1 INT,
  bookno2 INT,
  immd_yn VARCHAR(1),
  tax_type VARCHAR(1),
  ccode INT,
  writedate DATE,
  issue_dttime DATETIME,
  blank INT,
  remarks TEXT,
  recved_yn VARCHAR(1),
  card_yn VARCHAR(1),
  etax_appv_no VARCHAR(50),
  etax_srvc_no VARCHAR(50),
  cng_reason VARCHAR(100),
  data_created DATETIME,
  PRIMARY KEY (midx)
);

CREATE TABLE buy_tax_m (
  midx INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  immd_yn VARCHAR(1),
  tax_type VARCHAR(1),
  ccode INT,
  writedate DATE,
  blank INT,
  remarks TEXT,
  recved_yn VARCHAR(1),
  card_yn VARCHAR(1),
  etax_appv_no VARCHAR(50),
  cng_reason VARCHAR(100),
  data_created DATETIME,
  PRIMARY KEY (midx)
);

CREATE TABLE sale_tax_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  dealdate DATE,
  pname VARCHAR(100),
  unit VARCHAR(20),
  qty DOUBLE,
  price DOUBLE,
  sup_amt DOUBLE,
  vat DOUBLE,
  remarks TEXT,
  data_created DATETIME,
  PRIMARY KEY (midx, seq)
);

CREATE TABLE buy_tax_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  dealdate DATE,
  pname VARCHAR(100),
  unit VARCHAR(20),
  qty DOUBLE,
  price DOUBLE,
  sup_amt DOUBLE,
  vat DOUBLE,
  remarks TEXT,
  data_created DATETIME,
  PRIMARY KEY (midx, seq)
);

CREATE TABLE sale_m (
  midx INT NOT NULL AUTO_INCREMENT,
  dealdate DATE,
  dealseq INT,
  dealnum VARCHAR(20),
  ccode INT,
  ocode INT,
  input_type INT,
  receipt_yn TINYINT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx)
);

CREATE TABLE sale_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  pcode INT,
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  qty DOUBLE,
  price DOUBLE,
  sup_amt DOUBLE,
  vat DOUBLE,
  dc DOUBLE,
  tot_amt DOUBLE,
  tax_type VARCHAR(1),
  scode INT,
  charge_code INT,
  gcode INT,
  box_qty DOUBLE,
  pce_qty DOUBLE,
  cost_amt DOUBLE,
  input_type INT,
  remarks TEXT,
  savepoint DOUBLE,
  taxno INT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx, seq)
);

CREATE TABLE sale_d_set (
  midx INT NOT NULL,
  seq INT NOT NULL,
  pcode INT NOT NULL,
  qty DOUBLE,
  unitqty DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (midx, seq, pcode)
);

CREATE TABLE buy_m (
  midx INT NOT NULL AUTO_INCREMENT,
  dealdate DATE,
  dealseq INT,
  dealnum VARCHAR(20),
  ccode INT,
  ocode INT,
  input_type INT,
  receipt_yn TINYINT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx)
);

CREATE TABLE buy_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  pcode INT,
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  qty DOUBLE,
  price DOUBLE,
  sup_amt DOUBLE,
  vat DOUBLE,
  dc DOUBLE,
  tot_amt DOUBLE,
  tax_type VARCHAR(1),
  scode INT,
  charge_code INT,
  gcode INT,
  box_qty DOUBLE,
  pce_qty DOUBLE,
  input_type INT,
  remarks TEXT,
  taxno INT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx, seq)
);

CREATE TABLE receive (
  nidx INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  dealdate DATE,
  ccode INT,
  dealtype TINYINT,
  amount DOUBLE,
  dc DOUBLE,
  total DOUBLE,
  fee DOUBLE,
  savepoint DOUBLE,
  usepoint DOUBLE,
  subcode VARCHAR(20),
  submemo VARCHAR(100),
  billnote_code VARCHAR(20),
  card_code INT,
  bankbook_code INT,
  expiredate DATE,
  charge_code INT,
  remarks TEXT,
  dealidx INT,
  gcode INT,
  input_type INT,
  cancel_flag TINYINT,
  ret_pair_nidx INT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  userstype VARCHAR(10),
  PRIMARY KEY (nidx)
);

CREATE TABLE payment (
  nidx INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  dealdate DATE,
  ccode INT,
  dealtype TINYINT,
  amount DOUBLE,
  dc DOUBLE,
  total DOUBLE,
  fee DOUBLE,
  savepoint DOUBLE,
  usepoint DOUBLE,
  subcode VARCHAR(20),
  submemo VARCHAR(100),
  billnote_code VARCHAR(20),
  card_code INT,
  bankbook_code INT,
  expiredate DATE,
  charge_code INT,
  remarks TEXT,
  gcode INT,
  input_type INT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  userstype VARCHAR(10),
  PRIMARY KEY (nidx)
);

CREATE TABLE estimate_m (
  midx INT NOT NULL AUTO_INCREMENT,
  estidate DATE,
  deliverydate VARCHAR(20),
  ccode INT,
  ocode INT,
  refer VARCHAR(50),
  title VARCHAR(100),
  amount DOUBLE,
  validate VARCHAR(50),
  paytype VARCHAR(50),
  vattype TINYINT,
  input_type INT,
  deal_state TINYINT,
  gcode INT,
  remarks TEXT,
  extra1 VARCHAR(100),
  extra2 VARCHAR(100),
  comp_name VARCHAR(100) NOT NULL DEFAULT '',
  telno VARCHAR(20),
  faxno VARCHAR(20),
  email VARCHAR(100),
  data_created DATETIME,
  PRIMARY KEY (midx)
);

CREATE TABLE estimate_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  pcode INT,
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  unit VARCHAR(20),
  qty DOUBLE,
  price DOUBLE,
  sup_amt DOUBLE,
  vat DOUBLE,
  tot_amt DOUBLE,
  tax_type TINYINT,
  input_type TINYINT,
  remarks VARCHAR(255),
  data_created DATETIME,
  PRIMARY KEY (midx, seq)
);

CREATE TABLE sale_ord_m (
  midx INT NOT NULL,
  orddate DATE,
  deliverydate DATE,
  route TINYINT,
  ordstate TINYINT,
  ccode INT,
  ocode INT,
  charge_code INT,
  input_type TINYINT,
  remarks VARCHAR(255),
  gcode INT,
  consignee_name VARCHAR(50),
  consignee_zipcode VARCHAR(10),
  consignee_addr_m VARCHAR(255),
  consignee_telno VARCHAR(20),
  consignee_hpno VARCHAR(20),
  transport_msg VARCHAR(255),
  tracking_number VARCHAR(50),
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx)
);

CREATE TABLE buy_ord_m (
  midx INT NOT NULL,
  orddate DATE,
  deliverydate DATE,
  route TINYINT,
  ordstate TINYINT,
  ccode INT,
  ocode INT,
  charge_code INT,
  input_type TINYINT,
  remarks VARCHAR(255),
  gcode INT,
  consignee_name VARCHAR(50),
  consignee_zipcode VARCHAR(10),
  consignee_addr_m VARCHAR(255),
  consignee_telno VARCHAR(20),
  consignee_hpno VARCHAR(20),
  transport_msg VARCHAR(255),
  tracking_number VARCHAR(50),
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx)
);

CREATE TABLE sale_ord_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  pcode INT,
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  qty DOUBLE,
  price DOUBLE,
  sup_amt DOUBLE,
  vat DOUBLE,
  tot_amt DOUBLE,
  tax_type TINYINT,
  box_qty DOUBLE,
  pce_qty DOUBLE,
  input_type TINYINT,
  remarks VARCHAR(255),
  out_tot_qty DOUBLE,
  delivery_qty DOUBLE,
  cancel_qty DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (midx, seq)
);

CREATE TABLE buy_ord_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  pcode INT,
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  qty DOUBLE,
  price DOUBLE,
  sup_amt DOUBLE,
  vat DOUBLE,
  tot_amt DOUBLE,
  tax_type TINYINT,
  box_qty DOUBLE,
  pce_qty DOUBLE,
  input_type TINYINT,
  remarks VARCHAR(255),
  out_tot_qty DOUBLE,
  delivery_qty DOUBLE,
  cancel_qty DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (midx, seq)
);

CREATE TABLE sale_ord_sd (
  midx INT NOT NULL,
  seq INT NOT NULL,
  subseq INT NOT NULL,
  dealdate DATE,
  dealtype TINYINT,
  dealqty DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (midx, seq, subseq)
);

CREATE TABLE buy_ord_sd (
  midx INT NOT NULL,
  seq INT NOT NULL,
  subseq INT NOT NULL,
  dealdate DATE,
  dealtype TINYINT,
  dealqty DOUBLE,
  data_created DATETIME,
  PRIMARY KEY (midx, seq, subseq)
);

CREATE TABLE stock_edit (
  nidx INT NOT NULL AUTO_INCREMENT,
  dealdate DATE,
  pcode INT,
  ocode INT,
  scode INT,
  qty DOUBLE,
  price DOUBLE,
  remarks VARCHAR(255),
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (nidx)
);

CREATE TABLE stock_check (
  nidx INT NOT NULL AUTO_INCREMENT,
  dealdate DATE,
  pcode INT,
  ocode INT,
  scode INT,
  qty DOUBLE,
  remarks VARCHAR(255),
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (nidx)
);

CREATE TABLE stock_move (
  nidx INT NOT NULL AUTO_INCREMENT,
  dealdate DATE,
  dealnum VARCHAR(20),
  ocode_o INT,
  ocode_i INT,
  scode_o INT,
  scode_i INT,
  pcode INT,
  qty_box DOUBLE,
  qty_ea DOUBLE,
  qty DOUBLE,
  price DOUBLE,
  remarks VARCHAR(255),
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (nidx)
);

CREATE TABLE stock_move_plan (
  nidx INT NOT NULL AUTO_INCREMENT,
  dealdate DATE,
  ocode_o INT,
  ocode_i INT,
  scode_o INT,
  scode_i INT,
  pcode INT,
  qty_box DOUBLE,
  qty_ea DOUBLE,
  qty DOUBLE,
  price DOUBLE,
  remarks VARCHAR(255),
  ismoved TINYINT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (nidx)
);

CREATE TABLE schedules (
  nidx INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  start_date DATE,
  start_time VARCHAR(8),
  subject VARCHAR(100),
  `note` TEXT,
  hidden TINYINT,
  cycle TINYINT,
  charge_code INT,
  type VARCHAR(20),
  data_created DATETIME,
  PRIMARY KEY (nidx)
);

CREATE TABLE cashbook_accounts (
  code INT NOT NULL AUTO_INCREMENT,
  name VARCHAR(50),
  `section` TINYINT,
  profits_yn TINYINT,
  data_created DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE cashbook (
  code INT NOT NULL AUTO_INCREMENT,
  ocode INT,
  sdate DATE,
  ctype TINYINT,
  subcode INT,
  acntcode INT,
  detail VARCHAR(255),
  income DOUBLE,
  outlay DOUBLE,
  uname VARCHAR(50),
  cname VARCHAR(100),
  transfer TINYINT,
  profit_yn TINYINT,
  input1_type TINYINT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (code)
);

CREATE TABLE ocustlink (
  ocode_from INT NOT NULL,
  ocode_to INT NOT NULL,
  ccode INT NOT NULL,
  data_created DATETIME,
  PRIMARY KEY (ocode_from, ocode_to, ccode)
);

CREATE TABLE options (
  optname VARCHAR(50) NOT NULL,
  optvalue VARCHAR(255),
  PRIMARY KEY (optname)
);

CREATE TABLE user_config (
  menu_name VARCHAR(50) NOT NULL,
  config_key VARCHAR(100) NOT NULL,
  PRIMARY KEY (menu_name, config_key)
);

CREATE TABLE aslist_m (
  midx INT NOT NULL AUTO_INCREMENT,
  dealdate DATE,
  plandate DATE,
  ccode INT,
  ocode INT,
  charge_code INT,
  input_type TINYINT,
  remarks VARCHAR(255),
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx)
);

CREATE TABLE aslist_d (
  midx INT NOT NULL,
  seq INT NOT NULL,
  pcode INT,
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  asmemo TEXT,
  cost DOUBLE,
  cname VARCHAR(50),
  ctel VARCHAR(20),
  remarks VARCHAR(255),
  asstat TINYINT,
  input_type TINYINT,
  data_created DATETIME,
  data_creator INT,
  data_updater INT,
  PRIMARY KEY (midx, seq)
);

INSERT INTO office_category (code, name, data_created) VALUES (0, '기본그룹', '2024-01-01 00:00:00');

INSERT INTO offices (code, office_cate_code, comp_name, hidden, data_created) VALUES (1, 0, '본사', 0, '2024-01-01 00:00:00');

INSERT INTO storehouses (code, name, hidden, data_created) VALUES (1, '기본창고', 0, '2024-01-01 00:00:00');

INSERT INTO employees (code, name, ocode, scode, hidden, data_created) VALUES (0, '(미지정)', 1, 1, 0, '2024-01-01 00:00:00');

INSERT INTO employees (code, name, ocode, scode, hidden, login_id, data_created) VALUES (1, '관리자', 1, 1, 0, 'admin', '2024-01-01 00:00:00');

INSERT INTO bank (code, bankalias) VALUES ('001', '미지정');

INSERT INTO customer_category (code, name, remarks, data_created) VALUES (0, '기본그룹', '', '2024-01-01 00:00:00');

INSERT INTO constrt (code, ocode, const_name, data_created) VALUES (0, 1, '', '2024-01-01 00:00:00');

INSERT INTO cashbook_accounts (code, name, `section`, profits_yn, data_created) VALUES (1, '전기이월', 2, 0, '2024-01-01 00:00:00');

INSERT INTO cashbook_accounts (code, name, `section`, profits_yn, data_created) VALUES (2, '전기이월(입출전표)', 2, 0, '2024-01-01 00:00:00');

INSERT INTO options (optname, optvalue) VALUES ('수량소수점수', '0');

INSERT INTO options (optname, optvalue) VALUES ('단가소수점수', '0');

INSERT INTO options (optname, optvalue) VALUES ('금액소수점수', '0');
