-- Stand-in for the source database of 천년경영 C/S (j2_<CS ID>), which the app itself creates and
-- which is not here: only the tables and columns that ValtaVex reads, in a plain form that MariaDB
-- loads and that make-mdb.sh turns into the Access stand-in (SQLite) for 천년경영2.
-- In MariaDB it goes into a database made with CHARACTER SET utf8mb4.

CREATE TABLE officegroup (
  code INT NOT NULL,
  name VARCHAR(50),
  PRIMARY KEY (code)
);

CREATE TABLE office (
  code INT NOT NULL,
  gcode INT,
  compname VARCHAR(100),
  ceoname VARCHAR(50),
  compsn VARCHAR(20),
  subcompsn VARCHAR(10),
  zipcode VARCHAR(10),
  addr1 VARCHAR(200),
  addr2 VARCHAR(200),
  status VARCHAR(100),
  item VARCHAR(100),
  telno1 VARCHAR(20),
  telno2 VARCHAR(20),
  fax VARCHAR(20),
  hpno VARCHAR(20),
  hidden TINYINT,
  bigo VARCHAR(255),
  email VARCHAR(100),
  etaxcharge VARCHAR(50),
  etaxhp VARCHAR(20),
  etaxemail VARCHAR(100),
  PRIMARY KEY (code)
);

CREATE TABLE storehouse (
  code INT NOT NULL,
  name VARCHAR(50),
  zipcode VARCHAR(10),
  addr1 VARCHAR(200),
  addr2 VARCHAR(200),
  telno VARCHAR(20),
  fax VARCHAR(20),
  hpno VARCHAR(20),
  hidden TINYINT,
  bigo VARCHAR(255),
  PRIMARY KEY (code)
);

CREATE TABLE office_store (
  ocode INT NOT NULL,
  scode INT NOT NULL,
  PRIMARY KEY (ocode, scode)
);

CREATE TABLE local_user (
  code VARCHAR(2) NOT NULL,
  name VARCHAR(50),
  ocode INT,
  def_scode INT,
  joindate DATE,
  leavedate DATE,
  zipcode VARCHAR(10),
  addr1 VARCHAR(200),
  addr2 VARCHAR(200),
  telno VARCHAR(20),
  hpno VARCHAR(20),
  hidden TINYINT,
  bigo VARCHAR(255),
  loginid VARCHAR(50),
  loginpwd VARCHAR(50),
  PRIMARY KEY (code)
);

CREATE TABLE bankbook (
  code INT NOT NULL,
  ocode INT,
  bkname VARCHAR(50),
  name VARCHAR(50),
  number VARCHAR(50),
  hidden TINYINT,
  bigo VARCHAR(255),
  dealdatetime DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE custgroup (
  code INT NOT NULL,
  name VARCHAR(50),
  bigo VARCHAR(255),
  PRIMARY KEY (code)
);

CREATE TABLE customer (
  code VARCHAR(20) NOT NULL,
  gcode INT,
  part TINYINT,
  code2 VARCHAR(20),
  ocode INT,
  charge VARCHAR(2),
  compname VARCHAR(100),
  compalias VARCHAR(100),
  ceoname VARCHAR(50),
  compsn VARCHAR(20),
  subcompsn VARCHAR(10),
  zipcode VARCHAR(10),
  addr1 VARCHAR(200),
  addr2 VARCHAR(200),
  status VARCHAR(100),
  item VARCHAR(100),
  telno1 VARCHAR(20),
  telno2 VARCHAR(20),
  telno3 VARCHAR(20),
  telno4 VARCHAR(20),
  hpno VARCHAR(20),
  fax VARCHAR(20),
  email VARCHAR(100),
  opendate DATE,
  closedate DATE,
  bef_date DATE,
  hidden TINYINT,
  bigo VARCHAR(255),
  note TEXT,
  etaxcharge VARCHAR(50),
  etaxhp VARCHAR(20),
  etaxemail VARCHAR(100),
  salestop TINYINT,
  custshare TINYINT,
  usesmartphone TINYINT,
  taxmode TINYINT,
  buydcrate DOUBLE,
  multypriceno INT,
  sale_dc DOUBLE,
  endsalerate DOUBLE,
  whatcode TINYINT,
  limitbaln DOUBLE,
  bankcode INT,
  billday INT,
  prnmisu TINYINT,
  curn_baln_buy DOUBLE,
  curn_baln_sale DOUBLE,
  curnpoint DOUBLE,
  basepoint DOUBLE,
  pointindex TINYINT,
  pointcash DOUBLE,
  pointcard DOUBLE,
  loginid VARCHAR(50),
  loginpwd VARCHAR(50),
  smsnonuse TINYINT,
  taxptype TINYINT,
  customer_person_name VARCHAR(50),
  customer_person_tel VARCHAR(20),
  customer_person_hp VARCHAR(20),
  payment_person_name VARCHAR(50),
  payment_person_tel VARCHAR(20),
  payment_person_hp VARCHAR(20),
  lastmodify DATETIME,
  lastemaildate DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE cust_base (
  ccode VARCHAR(20) NOT NULL,
  yyyymm VARCHAR(6) NOT NULL,
  baln_buy DOUBLE,
  baln_sale DOUBLE,
  baln_point DOUBLE,
  PRIMARY KEY (ccode, yyyymm)
);

CREATE TABLE pclass (
  code VARCHAR(20) NOT NULL,
  name VARCHAR(50),
  plevel TINYINT,
  fullpath VARCHAR(20),
  PRIMARY KEY (code)
);

CREATE TABLE pclsdc (
  ccode VARCHAR(20) NOT NULL,
  clscode VARCHAR(20) NOT NULL,
  dcrate DOUBLE,
  bigo VARCHAR(255),
  PRIMARY KEY (ccode, clscode)
);

CREATE TABLE product_m (
  code VARCHAR(20) NOT NULL,
  code2 VARCHAR(20),
  classcode VARCHAR(20),
  name VARCHAR(100),
  norm VARCHAR(100),
  bcode VARCHAR(30),
  bcode2 VARCHAR(30),
  bcode3 VARCHAR(30),
  bcode4 VARCHAR(30),
  bcode5 VARCHAR(30),
  bcode6 VARCHAR(30),
  taxmode TINYINT,
  packqnt INT,
  unit VARCHAR(10),
  bmanage TINYINT,
  hidden TINYINT,
  bigo VARCHAR(255),
  pic1 VARCHAR(255),
  pic2 VARCHAR(255),
  pic3 VARCHAR(255),
  pic4 VARCHAR(255),
  pic5 VARCHAR(255),
  pic6 VARCHAR(255),
  color INT,
  colorname VARCHAR(50),
  weight DOUBLE,
  onlinehidden TINYINT,
  onlinestop TINYINT,
  onlinestopbigo VARCHAR(255),
  stockuseup TINYINT,
  ccode VARCHAR(20),
  lastmodify DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE options (
  optname VARCHAR(50) NOT NULL,
  optvalue VARCHAR(255),
  PRIMARY KEY (optname)
);

CREATE TABLE makelist_m (
  code INT NOT NULL,
  maketype TINYINT,
  bigo VARCHAR(255),
  PRIMARY KEY (code)
);

CREATE TABLE custprodmatch (
  ccode VARCHAR(20) NOT NULL,
  pcode VARCHAR(20) NOT NULL,
  btype TINYINT NOT NULL,
  lastmodify DATETIME,
  PRIMARY KEY (ccode, pcode, btype)
);

CREATE TABLE custpclassmatch (
  ccode VARCHAR(20) NOT NULL,
  pccode VARCHAR(20) NOT NULL,
  btype TINYINT NOT NULL,
  PRIMARY KEY (ccode, pccode, btype)
);

CREATE TABLE cashbook (
  code INT NOT NULL,
  ocode INT NOT NULL DEFAULT 1,
  sdate DATE,
  ctype TINYINT NOT NULL DEFAULT 1,
  subcode INT NOT NULL DEFAULT 0,
  acntname VARCHAR(50),
  detail VARCHAR(255),
  income DOUBLE NOT NULL DEFAULT 0,
  outlay DOUBLE NOT NULL DEFAULT 0,
  uname VARCHAR(50),
  cname VARCHAR(100),
  transfer TINYINT NOT NULL DEFAULT 0,
  profit_yn TINYINT NOT NULL DEFAULT 0,
  input1_type TINYINT NOT NULL DEFAULT 0,
  regucode VARCHAR(20),
  PRIMARY KEY (code)
);

CREATE TABLE accounts (
  code INT NOT NULL,
  name VARCHAR(50) NOT NULL,
  `section` TINYINT NOT NULL DEFAULT 0,
  profits_yn TINYINT NOT NULL DEFAULT 0,
  PRIMARY KEY (code)
);

CREATE TABLE ocustlink (
  ocode_from INT NOT NULL,
  ocode_to INT NOT NULL,
  ccode VARCHAR(20) NOT NULL,
  PRIMARY KEY (ocode_from, ocode_to, ccode)
);

CREATE TABLE billnote (
  code VARCHAR(20) NOT NULL,
  ocode INT,
  part TINYINT,
  `type` TINYINT,
  publish_type TINYINT,
  amount DOUBLE,
  publisher VARCHAR(100),
  issuedate DATE,
  expiredate DATE,
  backsign VARCHAR(100),
  ccode VARCHAR(20),
  dealdate DATE,
  hidden TINYINT,
  bigo VARCHAR(200),
  outtype TINYINT,
  outdate DATE,
  outamount DOUBLE,
  outbigo VARCHAR(200),
  PRIMARY KEY (code)
);

CREATE TABLE receive (
  code INT NOT NULL,
  type TINYINT,
  ocode INT,
  dealdate DATE,
  ccode VARCHAR(10),
  amount DOUBLE,
  dc DOUBLE,
  fee DOUBLE,
  savepoint DOUBLE,
  usepoint DOUBLE,
  subcode VARCHAR(20),
  subMemo VARCHAR(100),
  expiredate DATE,
  charge VARCHAR(2),
  bigo VARCHAR(200),
  deallistno VARCHAR(20),
  gcode INT,
  input_type INT,
  cancel_flag TINYINT,
  ret_pair_code INT,
  regucode VARCHAR(2),
  userstype VARCHAR(10),
  createdate DATE,
  PRIMARY KEY (code)
);

CREATE TABLE payment (
  code INT NOT NULL,
  type TINYINT,
  ocode INT,
  dealdate DATE,
  ccode VARCHAR(10),
  amount DOUBLE,
  dc DOUBLE,
  fee DOUBLE,
  savepoint DOUBLE,
  usepoint DOUBLE,
  subcode VARCHAR(20),
  subMemo VARCHAR(100),
  expiredate DATE,
  charge VARCHAR(2),
  bigo VARCHAR(200),
  deallistno VARCHAR(20),
  gcode INT,
  input_type INT,
  regucode VARCHAR(2),
  userstype VARCHAR(10),
  createdate DATE,
  PRIMARY KEY (code)
);

CREATE TABLE sale (
  code INT NOT NULL,
  dealdate VARCHAR(10),
  ocode INT,
  deallistno VARCHAR(20),
  ccode VARCHAR(10),
  pcode VARCHAR(10),
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  qnt DOUBLE,
  price DOUBLE,
  amount DOUBLE,
  tax DOUBLE,
  dc DOUBLE,
  total DOUBLE,
  cost DOUBLE,
  scode INT,
  charge VARCHAR(2),
  gcode INT,
  boxqnt DOUBLE,
  piceqnt DOUBLE,
  input_type INT,
  prnbigo VARCHAR(200),
  savepoint DOUBLE,
  taxlistno VARCHAR(12),
  regucode VARCHAR(2),
  createdate DATE,
  PRIMARY KEY (code)
);

CREATE TABLE buy (
  code INT NOT NULL,
  dealdate VARCHAR(10),
  ocode INT,
  deallistno VARCHAR(20),
  ccode VARCHAR(10),
  pcode VARCHAR(10),
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  qnt DOUBLE,
  price DOUBLE,
  amount DOUBLE,
  tax DOUBLE,
  dc DOUBLE,
  total DOUBLE,
  scode INT,
  charge VARCHAR(2),
  gcode INT,
  boxqnt DOUBLE,
  piceqnt DOUBLE,
  input_type INT,
  prnbigo VARCHAR(200),
  taxlistno VARCHAR(12),
  regucode VARCHAR(2),
  createdate DATE,
  PRIMARY KEY (code)
);

CREATE TABLE invn_edit (
  code INT NOT NULL,
  dealdate DATE,
  pcode VARCHAR(20),
  ocode INT NOT NULL DEFAULT 1,
  scode INT NOT NULL DEFAULT 1,
  qnt DOUBLE NOT NULL DEFAULT 0,
  price DOUBLE NOT NULL DEFAULT 0,
  bigo VARCHAR(255),
  regucode VARCHAR(20),
  createdate DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE invn_move (
  code INT NOT NULL,
  dealdate DATE,
  deallistno VARCHAR(20),
  ocode_o INT NOT NULL DEFAULT 1,
  ocode_i INT NOT NULL DEFAULT 1,
  scode_o INT NOT NULL DEFAULT 1,
  scode_i INT NOT NULL DEFAULT 1,
  pcode VARCHAR(20),
  boxqnt DOUBLE NOT NULL DEFAULT 0,
  piceqnt DOUBLE NOT NULL DEFAULT 0,
  qnt DOUBLE NOT NULL DEFAULT 0,
  price DOUBLE NOT NULL DEFAULT 0,
  prnbigo VARCHAR(255),
  regucode VARCHAR(20),
  createdate DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE invn_move_plan (
  code INT NOT NULL,
  dealdate DATE,
  ocode_o INT NOT NULL DEFAULT 1,
  ocode_i INT NOT NULL DEFAULT 1,
  scode_o INT NOT NULL DEFAULT 1,
  scode_i INT NOT NULL DEFAULT 1,
  pcode VARCHAR(20),
  boxqnt DOUBLE NOT NULL DEFAULT 0,
  piceqnt DOUBLE NOT NULL DEFAULT 0,
  qnt DOUBLE NOT NULL DEFAULT 0,
  price DOUBLE NOT NULL DEFAULT 0,
  prnbigo VARCHAR(255),
  arrive TINYINT NOT NULL DEFAULT 0,
  regucode VARCHAR(20),
  createdate DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE invn_chk (
  code INT NOT NULL,
  dealdate DATE,
  pcode VARCHAR(20),
  ocode INT NOT NULL DEFAULT 1,
  scode INT NOT NULL DEFAULT 1,
  qnt DOUBLE NOT NULL DEFAULT 0,
  bigo VARCHAR(255),
  regucode VARCHAR(20),
  PRIMARY KEY (code)
);

CREATE TABLE invn_real (
  code INT NOT NULL,
  pcode VARCHAR(20),
  ocode INT,
  scode INT,
  qnt DOUBLE,
  lastmodify DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE multy_price (
  code INT NOT NULL,
  ocode INT,
  part TINYINT,
  pcode VARCHAR(20),
  pseq INT,
  price DOUBLE,
  pricetype TINYINT,
  bigo VARCHAR(200),
  lastmodify DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE special_price (
  code INT NOT NULL,
  pcode VARCHAR(20),
  part TINYINT,
  ccode VARCHAR(20),
  amount DOUBLE,
  sdate DATE,
  edate DATE,
  bigo VARCHAR(200),
  lastmodify DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE special_dc (
  code INT NOT NULL,
  pcode VARCHAR(20),
  part TINYINT,
  ccode VARCHAR(20),
  amount DOUBLE,
  sdate DATE,
  edate DATE,
  bigo VARCHAR(200),
  lastmodify DATETIME,
  PRIMARY KEY (code)
);

CREATE TABLE taxlist_m (
  code VARCHAR(12) NOT NULL,
  part TINYINT,
  ocode INT,
  taxsn INT,
  bookno INT,
  issueno INT,
  immd TINYINT,
  taxtype TINYINT,
  ccode VARCHAR(20),
  issuedate DATE,
  blank INT,
  bigo VARCHAR(200),
  recved TINYINT,
  iscard TINYINT,
  etaxpubcode VARCHAR(50),
  cng_reason VARCHAR(100),
  PRIMARY KEY (code)
);

CREATE TABLE taxlist_d (
  code VARCHAR(12) NOT NULL,
  seq INT NOT NULL,
  dealdate VARCHAR(10),
  pname VARCHAR(100),
  unit VARCHAR(20),
  qnt DOUBLE,
  price DOUBLE,
  amount DOUBLE,
  tax DOUBLE,
  pbigo VARCHAR(200),
  PRIMARY KEY (code, seq)
);

CREATE TABLE estimate_m (
  code INT NOT NULL,
  estidate DATE,
  derivedate VARCHAR(20),
  ccode VARCHAR(10),
  ocode INT,
  refer VARCHAR(50),
  title VARCHAR(100),
  amount DOUBLE,
  validate VARCHAR(50),
  paytype VARCHAR(50),
  vattype TINYINT,
  state TINYINT,
  gcode INT,
  bigo TEXT,
  extra1 VARCHAR(100),
  extra2 VARCHAR(100),
  PRIMARY KEY (code)
);

CREATE TABLE ordbook_d (
  ordno INT NOT NULL,
  seq INT NOT NULL,
  parentseq INT NOT NULL DEFAULT 0,
  pcode VARCHAR(20),
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  ordqnt DOUBLE NOT NULL DEFAULT 0,
  price DOUBLE NOT NULL DEFAULT 0,
  bigo VARCHAR(255),
  delqnt DOUBLE NOT NULL DEFAULT 0,
  deltype TINYINT NOT NULL DEFAULT 0,
  dealdate VARCHAR(10) NOT NULL DEFAULT '',
  lastmodify DATETIME,
  PRIMARY KEY (ordno, seq)
);

CREATE TABLE workshift (
  data_created DATETIME
);

CREATE TABLE aslist (
  code INT NOT NULL,
  dealdate VARCHAR(10) NOT NULL DEFAULT '',
  plandate VARCHAR(10) NOT NULL DEFAULT '',
  ocode INT NOT NULL DEFAULT 1,
  ccode VARCHAR(20),
  charge VARCHAR(20),
  regucode VARCHAR(20),
  pcode VARCHAR(20),
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  asmemo TEXT,
  cost DOUBLE NOT NULL DEFAULT 0,
  cname VARCHAR(50),
  ctel VARCHAR(20),
  bigo VARCHAR(255),
  asstat TINYINT NOT NULL DEFAULT 0,
  PRIMARY KEY (code)
);

CREATE TABLE product_d (
  pcode VARCHAR(20) NOT NULL,
  ocode INT NOT NULL,
  buyprice DOUBLE,
  saleprice DOUBLE,
  baseprice DOUBLE,
  salecharge VARCHAR(2),
  pointrate DOUBLE,
  loadplace VARCHAR(50),
  safeqnt DOUBLE,
  safeqntmax DOUBLE,
  PRIMARY KEY (pcode, ocode)
);

CREATE TABLE prodset (
  pcode VARCHAR(20) NOT NULL,
  seq INT NOT NULL,
  pscode VARCHAR(20),
  qnt DOUBLE,
  PRIMARY KEY (pcode, seq)
);

CREATE TABLE invn_base (
  code INT NOT NULL,
  yyyymm VARCHAR(6),
  pcode VARCHAR(20),
  ocode INT,
  scode INT,
  qnt DOUBLE,
  price DOUBLE,
  bigo VARCHAR(200),
  PRIMARY KEY (code)
);

CREATE TABLE crcard (
  code INT NOT NULL,
  name VARCHAR(50),
  fee DOUBLE,
  setday INT,
  hidden TINYINT,
  PRIMARY KEY (code)
);

CREATE TABLE constrt (
  code INT NOT NULL,
  ocode INT,
  constname VARCHAR(100),
  startdate DATE,
  overdate DATE,
  bigo VARCHAR(200),
  charge VARCHAR(2),
  charge2 VARCHAR(50),
  zipcode VARCHAR(10),
  addr1 VARCHAR(200),
  addr2 VARCHAR(200),
  con_tel VARCHAR(20),
  con_fax VARCHAR(20),
  ccode VARCHAR(20),
  PRIMARY KEY (code)
);

CREATE TABLE makelist_d (
  code INT NOT NULL,
  pcode VARCHAR(10) NOT NULL,
  qnt DOUBLE,
  unitqnt DOUBLE,
  PRIMARY KEY (code, pcode)
);

CREATE TABLE estimate_d (
  mcode INT NOT NULL,
  seq INT NOT NULL,
  pcode VARCHAR(20),
  pname VARCHAR(100),
  pnorm VARCHAR(100),
  unit VARCHAR(20),
  qnt DOUBLE NOT NULL DEFAULT 0,
  price DOUBLE NOT NULL DEFAULT 0,
  amount DOUBLE NOT NULL DEFAULT 0,
  vat DOUBLE NOT NULL DEFAULT 0,
  dtlbigo VARCHAR(255),
  PRIMARY KEY (mcode, seq)
);

CREATE TABLE ordbook_m (
  ordno INT NOT NULL,
  part TINYINT NOT NULL DEFAULT 1,
  orddate DATE,
  deldate DATE,
  route TINYINT NOT NULL DEFAULT 0,
  ordstate TINYINT NOT NULL DEFAULT 0,
  ccode VARCHAR(20),
  ocode INT NOT NULL DEFAULT 1,
  ucode VARCHAR(20),
  bigo VARCHAR(255),
  gcode INT NOT NULL DEFAULT 0,
  shop_receiver_uname VARCHAR(50),
  shop_receiver_zipcode VARCHAR(10),
  shop_receiver_address VARCHAR(255),
  shop_receiver_phone01 VARCHAR(20),
  shop_receiver_phone02 VARCHAR(20),
  shop_memo VARCHAR(255),
  shop_phone02 VARCHAR(20),
  regucode VARCHAR(20),
  PRIMARY KEY (ordno)
);

CREATE TABLE schedules (
  seq INT NOT NULL,
  ocode INT NOT NULL DEFAULT 1,
  sdate DATE,
  stime VARCHAR(8),
  note TEXT,
  hidden TINYINT NOT NULL DEFAULT 0,
  cyclic TINYINT NOT NULL DEFAULT 0,
  charge VARCHAR(20),
  gubun VARCHAR(20),
  PRIMARY KEY (seq)
);
