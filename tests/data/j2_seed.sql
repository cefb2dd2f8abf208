-- A small source (천년경영 C/S, j2) for the tests: a few rows in every listed table, related as the
-- conversion expects. Shared keys: customers '00001'..'00003', products '000000' (placeholder)
-- ..'000003', offices and storehouses 1 and 2, employees '', '00', '01', '02', bankbook 1, card 1.

INSERT INTO officegroup (code, name) VALUES
  (1, '본사그룹'),
  (2, '지점그룹');

INSERT INTO office (code, gcode, compname, ceoname, compsn, subcompsn, zipcode, addr1, addr2, status, item, telno1, telno2, fax, hpno, hidden, bigo, email, etaxcharge, etaxhp, etaxemail) VALUES
  (1, 1, '가나상사', '김대표', '214-86-12345', '', '06236', '서울특별시 강남구 테헤란로 123', '가나빌딩 5층', '도소매', '식품, 음료', '02-555-1000', '02-555-1001', '02-555-1009', '010-1234-5678', 0, '본사', 'office@gana.co.kr', '김세무', '010-2222-3333', 'tax@gana.co.kr'),
  (2, 2, '가나상사 부산지점', '김대표', '214-86-12345', '0001', '48058', '부산광역시 해운대구 센텀중앙로 45', '3층', '도소매', '식품, 음료', '051-700-2000', '', '051-700-2009', '010-9876-5432', 0, '부산지점', 'busan@gana.co.kr', '박지점', '010-4444-5555', 'busan@gana.co.kr');

INSERT INTO storehouse (code, name, zipcode, addr1, addr2, telno, fax, hpno, hidden, bigo) VALUES
  (1, '본사창고', '06236', '서울특별시 강남구 테헤란로 123', '지하 1층', '02-555-1010', '02-555-1009', '010-1234-5678', 0, ''),
  (2, '부산창고', '48058', '부산광역시 해운대구 센텀중앙로 45', '1층', '051-700-2010', '051-700-2009', '010-9876-5432', 0, '냉장 보관');

INSERT INTO office_store (ocode, scode) VALUES
  (1, 1),
  (1, 2),
  (2, 2);

-- '' (none) and '00' (admin, updates target employees code 1) are never inserted; '01' -> 2, '02' -> 3
INSERT INTO local_user (code, name, ocode, def_scode, joindate, leavedate, zipcode, addr1, addr2, telno, hpno, hidden, bigo, loginid, loginpwd) VALUES
  ('', '(미지정)', 1, 1, NULL, NULL, '', '', '', '', '', 0, '', '', ''),
  ('00', '김대표', 1, 1, '2024-01-02', NULL, '06236', '서울특별시 강남구 테헤란로 123', '', '02-555-1000', '010-1234-5678', 0, '관리자', 'admin', 'Admin1234'),
  ('01', '이영업', 1, 1, '2024-02-01', NULL, '06100', '서울특별시 강남구 논현로 10', '101호', '02-555-1002', '010-2345-6789', 0, '영업담당', 'lee', 'lee2024'),
  ('02', '박지점', 2, 2, '2024-03-04', '2024-11-30', '48058', '부산광역시 해운대구 센텀중앙로 45', '', '051-700-2001', '010-4444-5555', 1, '퇴사', 'park', 'Park02');

INSERT INTO bankbook (code, ocode, bkname, name, number, hidden, bigo, dealdatetime) VALUES
  (1, 1, '국민은행', '주거래통장', '123401-01-123456', 0, '본사 운영자금', '2024-01-02 09:00:00'),
  (2, 2, '신한은행', '부산지점통장', '110-222-333444', 0, '', '2024-03-04 10:30:00');

-- code 1 maps to target customer_category 0 (base row) and is not inserted
INSERT INTO custgroup (code, name, bigo) VALUES
  (1, '일반', ''),
  (2, '도매', '도매 거래처'),
  (3, '소매', '');

-- 00001: both contacts (contact seq 1 + 2); 00002: payment contact only (seq 1), salestop 2;
-- 00003: no contacts, no bank (bankcode 0), charge '' and a base point copied by CheckBasePoint.
INSERT INTO customer (code, gcode, part, code2, ocode, charge, compname, compalias, ceoname, compsn, subcompsn, zipcode, addr1, addr2, status, item, telno1, telno2, telno3, telno4, hpno, fax, email, opendate, closedate, bef_date, hidden, bigo, note, etaxcharge, etaxhp, etaxemail, salestop, custshare, usesmartphone, taxmode, buydcrate, multypriceno, sale_dc, endsalerate, whatcode, limitbaln, bankcode, billday, prnmisu, curn_baln_buy, curn_baln_sale, curnpoint, basepoint, pointindex, pointcash, pointcard, loginid, loginpwd, smsnonuse, taxptype, customer_person_name, customer_person_tel, customer_person_hp, payment_person_name, payment_person_tel, payment_person_hp, lastmodify, lastemaildate) VALUES
  ('00001', 2, 1, 'HB01', 1, '01', '(주)한빛유통', '한빛유통', '최한빛', '123-81-45678', '', '04524', '서울특별시 중구 세종대로 110', '2층', '도소매', '식품', '02-777-1000', '02-777-1001', '', '', '010-1111-0000', '02-777-1009', 'buy@hanbit.co.kr', '2024-01-15', NULL, NULL, 0, '월말 결제', '주요 거래처', '최세무', '010-1111-9999', 'tax@hanbit.co.kr', 0, 0, 1, 1, 0, 1, 3, 0, 1, 5000000, 1, 25, 1, 0, 150000, 0, 0, 0, 0, 0, 'hanbit', 'Hanbit01', 0, 0, '정담당', '02-777-1002', '010-1111-2222', '한경리', '02-777-1003', '', '2024-06-01 10:00:00', '2024-06-05 09:00:00'),
  ('00002', 3, 2, '', 2, '02', '부산식자재마트', '부산마트', '오부산', '605-12-34567', '', '48060', '부산광역시 해운대구 해운대로 200', '', '소매', '식자재', '051-888-2000', '', '', '', '010-3333-0000', '', 'mart@busan.kr', '1900-01-01', NULL, NULL, 0, '', '', '', '', '', 2, 0, 0, 1, 2, 2, 0, 0, 1, 0, 2, 10, 0, 30000, 0, 0, 0, 0, 0, 0, '', '', 1, 0, '', '', '', '오결제', '', '010-3333-4444', '2024-07-01 11:00:00', NULL),
  ('00003', 1, 3, '', 1, '', '김철수', '김철수', '김철수', '', '', '', '', '', '', '', '', '', '', '', '010-5555-6666', '', '', NULL, NULL, NULL, 0, '', '', '', '', '', 1, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 500, 500, 1, 1, 0.5, '', '', 0, 0, '', '', '', '', '', '', '2024-08-01 12:00:00', NULL);

-- only yyyymm '000000' rows are converted (cust_base is in FrmMain's specialTableNames)
INSERT INTO cust_base (ccode, yyyymm, baln_buy, baln_sale, baln_point) VALUES
  ('00001', '000000', 0, 150000, 0),
  ('00002', '000000', 30000, 0, 0),
  ('00003', '000000', 0, 0, 0),
  ('00001', '202401', 0, 200000, 0);

-- tree order by fullpath: level 0, level 1, level 2, level 2
INSERT INTO pclass (code, name, plevel, fullpath) VALUES
  ('01', '식품', 0, '01'),
  ('0101', '음료', 1, '0101'),
  ('010101', '탄산음료', 2, '010101'),
  ('010102', '음료선물세트', 2, '010102');

INSERT INTO pclsdc (ccode, clscode, dcrate, bigo) VALUES
  ('00001', '010101', 5, '탄산음료 5% 할인'),
  ('00002', '0101', 3, '');

-- '000000' is the placeholder (not converted; target writes its own code1 '000000' row);
-- bcode4..6 are empty so CheckBarcodeField asks nothing; 000003 is a set product (bmanage 2).
INSERT INTO product_m (code, code2, classcode, name, norm, bcode, bcode2, bcode3, bcode4, bcode5, bcode6, taxmode, packqnt, unit, bmanage, hidden, bigo, pic1, pic2, pic3, pic4, pic5, pic6, color, colorname, weight, onlinehidden, onlinestop, onlinestopbigo, stockuseup, ccode, lastmodify) VALUES
  ('000000', '', '010101', '임의상품', '', '', '', '', '', '', '', 1, 0, '', 0, 1, '', '', '', '', '', '', '', 16777215, '', 0, 1, 0, '', 0, '', '2024-01-01 00:00:00'),
  ('000001', 'CK500', '010101', '콜라 500ml', '500ml', '8801234500011', '8801234500028', '', '', '', '', 1, 24, 'EA', 1, 0, '', 'cola.jpg', '', '', '', '', '', 16777215, '', 0.5, 0, 0, '', 0, '00001', '2024-02-01 09:00:00'),
  ('000002', 'CD500', '010101', '사이다 500ml', '500ml', '8801234500035', '', '', '', '', '', 1, 20, 'EA', 1, 0, '여름 행사', '', '', '', '', '', '', 255, '빨강', 0.5, 0, 1, '단종 예정', 0, '00002', '2024-02-01 09:05:00'),
  ('000003', 'GS01', '010102', '음료 선물세트', '3종', '8801234500042', '', '', '', '', '', 0, 1, 'SET', 2, 0, '', '', '', '', '', '', '', 16777215, '', 2, 0, 0, '', 0, '', '2024-03-01 09:00:00');

INSERT INTO options (optname, optvalue) VALUES
  ('박스바코드사용', '0');

-- product_d (-> product_d; joined to source product_m, so '000001'/'000002' must exist there)
INSERT INTO product_d (pcode, ocode, buyprice, saleprice, baseprice, salecharge, pointrate, loadplace, safeqnt, safeqntmax) VALUES
  ('000000', 1, 0, 0, 0, '', 0, '', 0, 0),              -- skipped: WHERE d.pcode <> '000000'
  ('000001', 1, 800, 1200, 1000, '01', 1, 'A-01-01', 5, 50),
  ('000001', 2, 800, 1250, 1000, '02', 1, '', 0, 0),
  ('000002', 1, 600, 900, 700, '', 0.5, 'B-02', 0, 20);

-- prodset (-> product_set): set '000003' = 2 x '000001' + 1 x '000002'
INSERT INTO prodset (pcode, seq, pscode, qnt) VALUES
  ('000003', 1, '000001', 2),
  ('000003', 2, '000002', 1);

-- invn_base (-> stock_begin): only yyyymm '000000' AND qnt <> 0
INSERT INTO invn_base (code, yyyymm, pcode, ocode, scode, qnt, price, bigo) VALUES
  (1, '000000', '000001', 1, 1, 10, 800, '기초재고'),
  (2, '000000', '000002', 2, 2, 5, 600, ''),
  (3, '202401', '000001', 1, 1, 12, 800, '1월 이월');  -- skipped: yyyymm <> '000000'

-- invn_real (-> stock_current): only qnt <> 0
INSERT INTO invn_real (code, pcode, ocode, scode, qnt, lastmodify) VALUES
  (1, '000001', 1, 1, 8, '2024-03-31 18:00:00'),
  (2, '000002', 2, 2, 4, '2024-03-31 18:00:00'),
  (3, '000003', 1, 1, 0, '2024-03-31 18:00:00');     -- skipped: qnt = 0

-- multy_price (-> multi_price)
INSERT INTO multy_price (code, ocode, part, pcode, pseq, price, pricetype, bigo, lastmodify) VALUES
  (1, 1, 1, '000001', 1, 1150, 0, '도매가', '2024-02-01 09:00:00'),
  (2, 1, 1, '000001', 2, 1100, 0, '대량', '2024-02-01 09:00:00'),
  (3, 2, 0, '000002', 1, 580, 1, '', '2024-02-01 09:00:00');

-- special_dc (-> special_dc); edate '1900-01-01' becomes NULL (GetDate1900ToNull)
INSERT INTO special_dc (code, pcode, part, ccode, amount, sdate, edate, bigo, lastmodify) VALUES
  (1, '000001', 1, '00001', 5, '2024-03-01', '2024-03-31', '봄 할인', '2024-02-20 10:00:00'),
  (2, '000002', 1, '00002', 10, '2024-04-01', '1900-01-01', '종료일 없음', '2024-03-25 10:00:00');

-- special_price (-> special_price)
INSERT INTO special_price (code, pcode, part, ccode, amount, sdate, edate, bigo, lastmodify) VALUES
  (1, '000001', 1, '00001', 1100, '2024-01-01', '2024-12-31', '', '2024-01-02 09:00:00'),
  (2, '000002', 0, '00003', 550, '2024-02-01', '1900-01-01', '매입단가', '2024-01-30 09:00:00');

-- crcard (-> credit_card + account_cust 'XC0001', 'XC0002'). For the biztype split, receive/payment
-- may use type 5 with subcode '1' (receive and payment -> extra biztype-0 copy) or '2'.
INSERT INTO crcard (code, name, fee, setday, hidden) VALUES
  (1, 'BC카드', 1.5, 5, 0),
  (2, '국민카드', 2.0, 10, 0);

-- billnote (-> billnote). receive/payment rows of type 2,3,4 must use one of these codes as subcode
-- (CheckIntegrity_ReceiveBillnote); receive code 3 uses 'B0001'. Second row: publish_type 1 -> billtype 4.
INSERT INTO billnote (code, ocode, part, `type`, publish_type, amount, publisher, issuedate, expiredate, backsign, ccode, dealdate, hidden, bigo, outtype, outdate, outamount, outbigo) VALUES
  ('B0001', 1, 1, 1, 0, 1000000, '(주)한빛상사', '2024-01-10', '2024-04-10', '', '00001', '2024-01-15', 0, '받을어음', 0, '1900-01-01', 0, ''),
  ('B0002', 1, 0, 1, 1, 500000, '당사', '2024-02-01', '2024-05-01', '', '00003', '2024-02-01', 0, '전자어음 발행', 1, '2024-05-01', 500000, '만기결제');

-- custprodmatch (-> customer_x_product)
INSERT INTO custprodmatch (ccode, pcode, btype, lastmodify) VALUES
  ('00001', '000001', 1, '2024-01-05 09:00:00'),
  ('00001', '000002', 1, '2024-01-05 09:00:00'),
  ('00003', '000002', 0, '2024-01-05 09:00:00');

-- custpclassmatch (-> customer_x_product_category); pccode = pclass codes ('01' level 0, '010101' level 2)
INSERT INTO custpclassmatch (ccode, pccode, btype) VALUES
  ('00002', '01', 1),
  ('00002', '010101', 1);

-- constrt (-> constrt + customer_x_constrt + constrt_begin_balance); charge = employee code; no code 0 row
-- (the target keeps its own code-0 row)
INSERT INTO constrt (code, ocode, constname, startdate, overdate, bigo, charge, charge2, zipcode, addr1, addr2, con_tel, con_fax, ccode) VALUES
  (1, 1, '한빛빌딩 신축공사', '2024-03-01', '1900-01-01', '', '01', '박현장', '06234', '서울특별시 강남구 테헤란로 100', '공사현장 1동', '010-1234-5678', '02-555-1234', '00001'),
  (2, 2, '대명아파트 보수공사', '2024-05-01', '2024-09-30', '준공', '02', '이소장', '48058', '부산광역시 해운대구 센텀중앙로 50', '', '010-9876-5432', '', '00002');

-- taxlist_m (-> sale_tax_m for part 1, buy_tax_m for part 0). 'T0001'/'T0002' are the rows that taxlist_d /
-- sale / buy refer to; 'T0003' has no lines.
INSERT INTO taxlist_m (code, part, ocode, taxsn, bookno, issueno, immd, taxtype, ccode, issuedate, blank, bigo, recved, iscard, etaxpubcode, cng_reason) VALUES
  ('T0001', 1, 1, 0, 1, 1, 0, 1, '00001', '2024-01-15', 4, '', 1, 0, '', ''),
  ('T0002', 0, 1, 0, 0, 0, 0, 1, '00003', '2024-01-10', 5, '', 0, 0, '', ''),
  ('T0003', 1, 2, 0, 1, 2, 1, 1, '00002', '2024-02-29', 4, '2월분 매출', 0, 1, '20240229-41000000-00000001', '');

-- Tax invoice lines: T0001 (sale invoice) matches sale 1+2, T0002 (buy invoice) matches buy 1+2.
INSERT INTO taxlist_d (code, seq, dealdate, pname, unit, qnt, price, amount, tax, pbigo) VALUES
  ('T0001', 1, '2024-01-15', '상품1', 'EA', 2, 10000, 20000, 2000, ''),
  ('T0001', 2, '2024-01-15', '상품2', 'EA', 1, 5000, 5000, 500, ''),
  ('T0002', 1, '2024-01-10', '상품1', 'EA', 10, 7000, 70000, 7000, ''),
  ('T0002', 2, '2024-01-10', '상품2', 'EA', 5, 3000, 15000, 1500, '');

-- Sales: deal 2401150001 (two lines, customer 00001, invoiced on T0001) in January, and a set-product
-- sale without a deal number (customer 00002, with a discount) in February.
-- -> sale_m midx 1 (dealnum '2401150001'), midx 2 (dealnum generated '240203000199');
--    sale_d (1,1), (1,2), (2,1); sale 3 line gets sup_amt 27273 / vat 2727 from the dc recalculation.
INSERT INTO sale (code, dealdate, ocode, deallistno, ccode, pcode, pname, pnorm, qnt, price, amount, tax, dc, total, cost, scode, charge, gcode, boxqnt, piceqnt, input_type, prnbigo, savepoint, taxlistno, regucode, createdate) VALUES
  (1, '2024-01-15', 1, '2401150001', '00001', '000001', '상품1', '10EA', 2, 10000, 20000, 2000, 0, 22000, 14000, 0, '01', 1, 0, 2, 1, '', 220, 'T0001', '01', '2024-01-15'),
  (2, '2024-01-15', 1, '2401150001', '00001', '000002', '상품2', '5EA', 1, 5000, 5000, 500, 0, 5500, 3000, 0, '01', 1, 0, 1, 1, '', 55, 'T0001', '01', '2024-01-15'),
  (3, '2024-02-03', 1, '', '00002', '000003', '세트상품3', 'SET', 1, 30000, 30000, 3000, 3000, 30000, 20000, 0, '02', 1, 0, 1, 1, '세트 할인', 0, '', '02', '2024-02-03');

-- Set-product sale components: makelist_m.bigo holds the sale.code of the set line (sale 3).
INSERT INTO makelist_m (code, maketype, bigo) VALUES
  (1, 3, '3');

INSERT INTO makelist_d (code, pcode, qnt, unitqnt) VALUES
  (1, '000001', 2, 2),
  (1, '000002', 1, 1);

-- Purchase: deal 2401100001 from supplier 00003, two lines, invoiced on T0002.
INSERT INTO buy (code, dealdate, ocode, deallistno, ccode, pcode, pname, pnorm, qnt, price, amount, tax, dc, total, scode, charge, gcode, boxqnt, piceqnt, input_type, prnbigo, taxlistno, regucode, createdate) VALUES
  (1, '2024-01-10', 1, '2401100001', '00003', '000001', '상품1', '10EA', 10, 7000, 70000, 7000, 0, 77000, 1, '02', 1, 1, 0, 1, '', 'T0002', '02', '2024-01-10'),
  (2, '2024-01-10', 1, '2401100001', '00003', '000002', '상품2', '5EA', 5, 3000, 15000, 1500, 0, 16500, 1, '02', 1, 1, 0, 1, '', 'T0002', '02', '2024-01-10');

-- Receipts: cash for deal 2401150001 (type 1, -> dealidx 1), card (type 5, subcode = crcard code '1'
-- -> card_code 1), bill note (type 2, subcode 'B0001').
INSERT INTO receive (code, type, ocode, dealdate, ccode, amount, dc, fee, savepoint, usepoint, subcode, subMemo, expiredate, charge, bigo, deallistno, gcode, input_type, cancel_flag, ret_pair_code, regucode, userstype, createdate) VALUES
  (1, 1, 1, '2024-01-20', '00001', 27500, 0, 0, 0, 0, '', '', NULL, '01', '현금 입금', '2401150001', 1, 1, 0, 0, '01', '', '2024-01-20'),
  (2, 5, 1, '2024-02-03', '00002', 30000, 0, 600, 0, 0, '1', '카드 결제', NULL, '02', '카드 입금', '', 1, 1, 0, 0, '02', '', '2024-02-03'),
  (3, 2, 1, '2024-02-15', '00001', 50000, 0, 0, 0, 0, 'B0001', '받을어음', '2024-05-15', '01', '어음 수취', '', 1, 1, 0, 0, '01', '', '2024-02-15');

-- Payments to supplier 00003: cash for deal 2401100001 (type 1) and bank transfer (type 6, subcode =
-- bankbook code '1' -> bankbook_code 1).
INSERT INTO payment (code, type, ocode, dealdate, ccode, amount, dc, fee, savepoint, usepoint, subcode, subMemo, expiredate, charge, bigo, deallistno, gcode, input_type, regucode, userstype, createdate) VALUES
  (1, 1, 1, '2024-01-31', '00003', 50000, 0, 0, 0, 0, '', '', NULL, '02', '매입대금 현금 지급', '2401100001', 1, 1, '02', '', '2024-01-31'),
  (2, 6, 1, '2024-02-10', '00003', 43000, 0, 500, 0, 0, '1', '계좌이체', NULL, '02', '매입대금 이체', '', 1, 1, '02', '', '2024-02-10');

-- Estimates: vattype 0 (과세 -> 2) and 2 (면세 -> 0); target comp_name stays '' and is then filled
-- from customers.comp_alias by the UPDATE in CV_estimate_m.
INSERT INTO estimate_m (code, estidate, derivedate, ccode, ocode, refer, title, amount, validate, paytype, vattype, state, gcode, bigo, extra1, extra2) VALUES
  (1, '2024-03-05', '2024-03-12', '00002', 1, '박과장', '3월 납품 견적', 55000, '견적일로부터 30일', '현금', 0, 0, 1, '', '', ''),
  (2, '2024-03-20', '2024-03-27', '00001', 1, '이대리', '세트상품 견적', 33000, '견적일로부터 15일', '카드', 2, 1, 1, '면세 품목 포함', '', '');

-- estimate_d: every pcode must exist in j2 product_m (INNER JOIN, 9.cs:186), every mcode in
-- estimate_m (else the whole table stops, 9.cs:230-234). amount/vat are DOUBLE, never NULL.
-- Estimate 1 (55000, 과세): 24000+2400 + 26000+2600. Estimate 2 (33000, 면세): 33000+0.
INSERT INTO estimate_d (mcode, seq, pcode, pname, pnorm, unit, qnt, price, amount, vat, dtlbigo) VALUES
(1, 1, '000001', '콜라 500ml', '500ml', 'EA', 24, 1000, 24000, 2400, ''),
(1, 2, '000002', '사이다 500ml', '500ml', 'EA', 20, 1300, 26000, 2600, '행사가'),
(2, 1, '000003', '음료 선물세트', '3종', 'SET', 3, 11000, 33000, 0, '면세');

-- ordbook_m: part 1 = sale order (-> sale_ord_m), part 0 = buy order (-> buy_ord_m).
-- No dealdate column here (see notes). ordno becomes midx.
INSERT INTO ordbook_m (ordno, part, orddate, deldate, route, ordstate, ccode, ocode, ucode, bigo, gcode,
  shop_receiver_uname, shop_receiver_zipcode, shop_receiver_address, shop_receiver_phone01,
  shop_receiver_phone02, shop_memo, shop_phone02, regucode) VALUES
(1001, 1, '2024-02-01', '2024-02-10', 0, 1, '00001', 1, '01', '정기 주문', 0,
  '김영수', '06236', '서울 강남구 테헤란로 123', '02-555-1234', '010-1234-5678', '부재시 경비실', '', '00'),
(1002, 0, '2024-02-03', '2024-02-15', 0, 2, '00002', 1, '02', '매입 발주', 0,
  '', '', '', '', '', '', '', '01'),
(1003, 1, '2024-02-20', '2024-02-28', 1, 0, '00003', 2, '01', '', 0,
  '박민지', '48058', '부산 해운대구 센텀중앙로 45', '051-777-8888', '010-9876-5432', '', '', '02');

-- ordbook_d: top-level lines (parentseq 0 or = seq) and delivery-history rows (parentseq = line seq).
-- 1001/1: delivered in full on a date         -> sale_ord_sd 1001/1/1 (dealtype 0, 10)
-- 1001/2: delqnt 7 with empty dealdate        -> totals from history 1001/3 + 1001/4,
--                                                sale_ord_sd 1001/2/1 (5) and 1001/2/2 (2)
-- 1002/1: ordered 20, delivered 13, cancelled -> buy_ord_sd 1002/1/1 (dealtype 0, 13), 1002/1/2 (dealtype 1, 7)
-- 1002/2: not delivered yet (deltype 0)      -> no sub-rows
-- 1003/1: parentseq = seq (top-level), open  -> no sub-rows
INSERT INTO ordbook_d (ordno, seq, parentseq, pcode, pname, pnorm, ordqnt, price, bigo, delqnt, deltype, dealdate, lastmodify) VALUES
(1001, 1, 0, '000001', '콜라 500ml', '500ml', 10, 1000, '', 10, 1, '2024-02-10', '2024-02-10 10:00:00'),
(1001, 2, 0, '000002', '사이다 500ml', '500ml', 10, 1300, '분할 출고', 7, 1, '', '2024-02-12 15:30:00'),
(1001, 3, 2, '000002', '사이다 500ml', '500ml', 0, 1300, '', 5, 1, '2024-02-11', '2024-02-11 09:00:00'),
(1001, 4, 2, '000002', '사이다 500ml', '500ml', 0, 1300, '', 2, 1, '2024-02-12', '2024-02-12 15:30:00'),
(1002, 1, 0, '000003', '음료 선물세트', '3종', 20, 9000, '', 13, 2, '2024-02-15', '2024-02-15 11:00:00'),
(1002, 2, 0, '000001', '콜라 500ml', '500ml', 5, 800, '', 0, 0, '', '2024-02-03 09:00:00'),
(1003, 1, 1, '000003', '음료 선물세트', '3종', 4, 11000, '', 0, 0, '', '2024-02-20 14:00:00');

-- invn_edit (재고조정)
INSERT INTO invn_edit (code, dealdate, pcode, ocode, scode, qnt, price, bigo, regucode, createdate) VALUES
(1, '2024-03-05', '000001', 1, 1, 5, 1000, '실재고 반영', '00', '2024-03-05 10:00:00'),
(2, '2024-03-20', '000002', 2, 2, -2, 1300, '파손', '01', '2024-03-20 17:10:00');

-- invn_chk (재고실사)
INSERT INTO invn_chk (code, dealdate, pcode, ocode, scode, qnt, bigo, regucode) VALUES
(1, '2024-03-31', '000001', 1, 1, 120, '분기말 실사', '00'),
(2, '2024-03-31', '000003', 2, 2, 15, '', '02');

-- invn_move (재고이동): two months, so the month-by-month loop runs twice.
INSERT INTO invn_move (code, dealdate, deallistno, ocode_o, ocode_i, scode_o, scode_i, pcode, boxqnt, piceqnt, qnt, price, prnbigo, regucode, createdate) VALUES
(1, '2024-03-10', 'M240310001', 1, 2, 1, 2, '000001', 1, 2, 26, 1000, '지점 보충', '00', '2024-03-10 09:00:00'),
(2, '2024-03-10', 'M240310001', 1, 2, 1, 2, '000002', 0, 3, 3, 1300, '지점 보충', '00', '2024-03-10 09:00:00'),
(3, '2024-04-02', 'M240402001', 2, 1, 2, 1, '000003', 0, 4, 4, 9000, '반환', '01', '2024-04-02 13:20:00');

-- invn_move_plan (재고이동계획): arrive 0 = not moved yet, 1 = moved.
INSERT INTO invn_move_plan (code, dealdate, ocode_o, ocode_i, scode_o, scode_i, pcode, boxqnt, piceqnt, qnt, price, prnbigo, arrive, regucode, createdate) VALUES
(1, '2024-04-15', 1, 2, 1, 2, '000001', 2, 0, 48, 1000, '정기 이동', 0, '00', '2024-04-10 09:00:00'),
(2, '2024-04-16', 2, 1, 2, 1, '000002', 0, 5, 5, 1300, '', 1, '01', '2024-04-10 09:05:00');

-- schedules
INSERT INTO schedules (seq, ocode, sdate, stime, note, hidden, cyclic, charge, gubun) VALUES
(1, 1, '2024-01-15', '09:30', '거래처 방문 (00001)', 0, 0, '01', '업무'),
(2, 1, '2024-01-31', '17:00', '월말 마감', 0, 1, '00', '회의'),
(3, 2, '2024-02-05', '14:00', '재고 실사 준비', 1, 0, '02', '업무');

-- accounts: unique (name, section); '기타' exists in section 0 and 1 (allowed).
-- '전기이월' is left out by the SELECT (11.cs:298) and comes from the target base rows.
-- No other section-2 names: they would clash with the kept target section-2 rows.
INSERT INTO accounts (code, name, `section`, profits_yn) VALUES
(1, '전기이월', 2, 0),
(2, '상품매출', 0, 1),
(3, '잡수입', 0, 1),
(4, '기타', 0, 0),
(5, '급여', 1, 1),
(6, '교통비', 1, 1),
(7, '소모품비', 1, 1),
(8, '기타', 1, 0);

-- cashbook: ctype 1 = cash, 2 = bankbook (subcode = bankbook code 1), 3 = card (subcode = crcard
-- code 1 -> credit_card.remarks '1'). Every acntname is in accounts or is '전기이월'.
INSERT INTO cashbook (code, ocode, sdate, ctype, subcode, acntname, detail, income, outlay, uname, cname, transfer, profit_yn, input1_type, regucode) VALUES
(1, 1, '2024-01-01', 1, 0, '전기이월', '전기이월', 300000, 0, '관리자', '', 0, 0, 0, '00'),
(2, 1, '2024-01-05', 1, 0, '상품매출', '현금 매출', 55000, 0, '김영수', '', 0, 1, 0, '01'),
(3, 1, '2024-01-10', 2, 1, '급여', '1월 급여', 0, 2500000, '관리자', '', 1, 1, 0, '00'),
(4, 2, '2024-01-12', 3, 1, '교통비', '택시비', 0, 15000, '박민지', '', 0, 1, 0, '02'),
(5, 1, '2024-01-20', 1, 0, '기타', '폐지 매각', 8000, 0, '김영수', '', 0, 0, 0, '01');

-- ocustlink: both customers exist in customer (CheckIntegrity_OcustLink).
INSERT INTO ocustlink (ocode_from, ocode_to, ccode) VALUES
(1, 2, '00001'),
(2, 1, '00002');

-- options read by CV_options. '단가소수점수' = default '0' -> skipped; '세트관리' = '2852' -> addon on;
-- '포인트관리' not '2973' -> nothing written.
INSERT INTO options (optname, optvalue) VALUES
('수량소수점수', '2'),
('단가소수점수', '0'),
('금액소수점수', '1'),
('다중단가계산기준', '1'),
('세트관리', '2852'),
('포인트관리', '0');

-- aslist: rows 1 and 2 share dealdate/plandate/ocode/ccode/charge/regucode -> one aslist_m with two
-- aslist_d lines; row 3 (empty plandate, set to dealdate by CheckDateTimeZero) -> a second master.
INSERT INTO aslist (code, dealdate, plandate, ocode, ccode, charge, regucode, pcode, pname, pnorm, asmemo, cost, cname, ctel, bigo, asstat) VALUES
(1, '2024-04-03', '2024-04-10', 1, '00001', '01', '00', '000001', '콜라 500ml', '500ml', '용기 누액', 0, '김영수', '010-1234-5678', '', 0),
(2, '2024-04-03', '2024-04-10', 1, '00001', '01', '00', '000003', '음료 선물세트', '3종', '포장 훼손', 5000, '김영수', '010-1234-5678', '유상 수리', 1),
(3, '2024-05-02', '', 2, '00002', '02', '01', '000002', '사이다 500ml', '500ml', '유통기한 임박 교환', 0, '이영희', '010-3333-4444', '', 0);
