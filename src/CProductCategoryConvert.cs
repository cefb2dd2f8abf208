/*
 * Turns category rows read in parent-before-child order, each with a plevel of 0, 1 or higher,
 * into a running code, a parent link, a nine-digit path code and ancestor names, keeping state
 * across calls.
 */
using System;
using System.Data;

namespace ValtaVex {

	internal class CProductCategoryConvert {
		public int code = 0;
		public int? parentCode = null;
		public string code2;

		/// <summary>
		/// Latest level-0 and level-1 codes, which become the parents of the rows that follow.
		/// </summary>
		public int[] parentCodes = new int[2];
		public int[] code2Cnt = new int[3];
		public string[] cateNames = new string[] { string.Empty, string.Empty };

		public string cate1name = string.Empty;
		public string cate2name = string.Empty;
		public int lv = 0;

		public void DoConvert(DataRow dtRow) {
			code++;
			lv = Convert.ToInt32(dtRow["plevel"]);
			if (lv == 0) {	// 대분류
				parentCode = null;
				parentCodes[0] = code;
				// Resetting the lower counters restarts child numbering under each new parent.
				code2Cnt[0]++; code2Cnt[1] = 0; code2Cnt[2] = 0;
				cateNames[0] = dtRow["name"].ToString();
				cateNames[1] = string.Empty;
				cate1name = string.Empty;
				cate2name = string.Empty;
			}
			else if (lv == 1) { // 중분류
				parentCode = parentCodes[0];
				parentCodes[1] = code;
				code2Cnt[1]++; code2Cnt[2] = 0;
				cateNames[1] = dtRow["name"].ToString();
				cate1name = cateNames[0];
				cate2name = string.Empty;
			}
			else { // 소분류
				// Any level above 1 is handled as the lowest level.
				parentCode = parentCodes[1];
				code2Cnt[2]++;
				cate1name = cateNames[0];
				cate2name = cateNames[1];
			}
			// For example, counters 3, 2 and 4 give "003002004"; a count above 999 makes the
			// string longer.
			code2 = string.Format("{0:D3}{1:D3}{2:D3}", code2Cnt[0], code2Cnt[1], code2Cnt[2]);
		}
	}
}
